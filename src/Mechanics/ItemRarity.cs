/*
 * Rarity tiers; None is minus one and zero has no name, so an unset field does not equal None.
 */
namespace Mechanics
{
    public enum ItemRarity
    {
        None = -1,
        Common = 1,
        Magical = 2,
        Rare = 3,
        Set = 4,
        Unique = 5,
        Legendary = 6,
        Basic = 7,
        MERCHANT_PASSIVE = 8
    }
}
