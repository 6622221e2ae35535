/*
 * Where damage comes from; None is zero, so unset damage has no origin.
 */
namespace Mechanics
{
    public enum DamageOrigin
    {
        None = 0,
        FastStrike = 1,
        StrongStrike = 2,
        ElementalDamage = 3,
        CriticalStrike = 4,
        Effect = 5,
        Riposte = 6,
        Melee = 7
    }
}
