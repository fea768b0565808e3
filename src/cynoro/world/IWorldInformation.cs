/*
 * An enumerable world description that exposes its segment information as an array.
 */
using System.Collections;

namespace cynoro.world
{
    public interface IWorldInformation: IEnumerable
    {
        public IWorldSegmentInformation[] Information { get; }

    }
}
