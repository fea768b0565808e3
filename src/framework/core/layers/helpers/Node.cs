using framework.utilities;
using System;
using System.Collections;
using System.Collections.Generic;

namespace framework.core.layers.helpers
{
    /// <summary>
    /// Every node in a <c>Layer</c>
    /// Implements iterator pattern
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class Node<T> : INode where T : class, INode {
        /// <summary>
        /// Assigned once in the constructor and unique per instance. find(Guid) matches on it.
        /// </summary>
        private Guid guid;
        private INode parent_node;
        /// <summary>
        /// Owned privately. Childeren hands out a copy, so callers may add or remove while
        /// iterating that copy.
        /// </summary>
        private List<INode> childeren;

        public abstract bool addChild(INode child);
        public abstract bool removeChild(INode child);

        /// <summary>
        /// Parent node
        /// </summary>
        public INode Parent { get => parent_node; }

        /// <summary>
        /// Child nodes
        /// </summary>
        public INode[] Childeren { get => childeren.ToArray(); }

        /// <summary>
        /// If this node has any child nodes
        /// </summary>
        public bool HasChildren { get => (childeren != null && childeren.Count > 0); }

        /// <summary>
        /// Constructor for <c>Node<c/>
        /// </summary>
        /// <param name="parent"></param>
        public Node(INode parent) {
            guid = Guid.NewGuid();
            parent_node = parent;
            childeren = new List<INode>();
        }

        /// <summary>
        /// Tries to find the node by the specified <c>Guid</c>
        /// </summary>
        /// <param name="inGuid"></param>
        /// <returns></returns>
        public INode find(Guid inGuid) {
            // Depth-first, this node first. Returns null when no node in the subtree matches.
            if (this.guid == inGuid) {
                return this;
            }

            //Iterate over all child nodes
            foreach(INode node in childeren) {
                INode retVal = node.find(inGuid);
                if (retVal != null) {
                    return retVal;
                }
            }

            //Return null, if no match was found
            return null;
        }

        /// <summary>
        /// Returns false on a repeat, so the list never holds the same node twice. Subclasses apply
        /// their own duplicate rules before calling this.
        /// </summary>
        protected bool addToNodeList(INode node) {
            if (childeren.Contains(node)) {
                return false;
            }

            childeren.Add(node);
            return true;
        }

        /// <summary>
        /// Returns false when the node is not a direct child.
        /// </summary>
        protected bool removeFromNodeList(INode node) {
            if (!childeren.Contains(node)) {
                return false;
            }

            return childeren.Remove(node);
        }

        /// <summary>
        /// Iterator pattern support
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator() {
            // Enumerates direct children only, over a copy.
            return new Enumerator<INode>(Childeren);
        }
    }
}
