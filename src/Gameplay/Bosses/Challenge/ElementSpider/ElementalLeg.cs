/*
 * Leg element enum; None is zero, then Ice, Fire and Poison follow.
 */
namespace Gameplay.Bosses.Challenge.ElementSpider
{
    public enum ElementalLeg
    {
        None = 0,
        Ice = 1,
        Fire = 2,
        Poison = 3
    }
}
