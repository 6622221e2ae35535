/*
 * Enumerates the origins a damage or healing event can have and adds predicates that classify a
 * value as a fast strike, strong strike, riposte, or either strike.
 */
namespace Gameplay.Mechanics
{
    public enum DamageOrigin
    {
        FastStrike,
        StrongStrike,
        Riposte,
        ProjectileBlock,
        Bleed,
        DashSpell,
        Dash,
        Deflect,
        Dodge,
        Attack,
        Slam,
        StepDamage,
        Thorns,
        Healing,
        Drain,
        GoblinTrapped,
        GoblinWithHelmetTrapped,
        OldBeggar,
        Charge,
        ShieldDash
    }

    public static class DamageOriginExtensions
    {
        public static bool IsFastStrike(this DamageOrigin damageOrigin) =>
            damageOrigin == DamageOrigin.FastStrike;

        public static bool IsStrongStrike(this DamageOrigin damageOrigin) =>
            damageOrigin == DamageOrigin.StrongStrike;

        public static bool IsRiposte(this DamageOrigin damageOrigin) =>
            damageOrigin == DamageOrigin.Riposte;

        /// <summary>
        /// True only for the two strike kinds; for example, DamageOrigin.Riposte returns false here
        /// even though it has its own predicate.
        /// </summary>
        public static bool IsFastOrStrongStrike(this DamageOrigin damageOrigin)       =>
            IsFastStrike(damageOrigin) || IsStrongStrike(damageOrigin);
    }
}
