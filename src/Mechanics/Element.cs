/*
 * Damage elements with explicit values; Unknown is zero, the default, and twelve named elements
 * follow.
 */
namespace Mechanics
{
    public enum Element
    {
        Unknown = 0,
        Physical = 1,
        Blood = 2,
        Meta = 3,
        Radiance = 4,
        Cosmos = 5,
        Fire = 6,
        Ice = 7,
        Poison = 8,
        Dark = 9,
        Water = 10,
        Thunder = 11,
        Nature = 12
    }
}
