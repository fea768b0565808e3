/*
 * Four cardinal directions backed by int, numbered 0 to 3 in declaration order.
 */
namespace cynoro.world
{
    public enum CardinalDirection :int {
        NORTH, SOUTH, EAST, WEST
    }
}
