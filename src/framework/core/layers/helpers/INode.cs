using System;
using System.Collections;

namespace framework.core.layers.helpers
{
    /// <summary>
    /// Generic interface for all nodes in a <c>Layer</c>
    /// </summary>
    public interface INode : IEnumerable {
        /// <summary>
        /// INode extends IEnumerable so nodes work in foreach. Node's enumerator yields direct
        /// children only.
        /// </summary>
        INode Parent { get; }
        INode[] Childeren { get; }
        bool HasChildren { get; }

        bool addChild(INode node);
        bool removeChild(INode node);

        INode find(Guid guid);
    }
}
