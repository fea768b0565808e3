/*
 * Describes a world segment by an integer type, a name and its edge pool.
 */
namespace cynoro.world
{
    public interface IWorldSegment
    {
        public int Type { get; }
        public string Name { get; }
        public EdgePool EdgePool { get; }
    }
}
