/*
 * Predicates over DamageOrigin. IsFastOrStrongStrike is true for FastStrike, or falls back to
 * IsStrongStrike for the second case.
 */
namespace Mechanics
{
    public static class DamageOriginExtensions
    {
        public static bool IsRiposte(this DamageOrigin damageOrigin) =>
            damageOrigin == DamageOrigin.Riposte;

        public static bool IsStrongStrike(this DamageOrigin damageOrigin) =>
            damageOrigin == DamageOrigin.StrongStrike;

        public static bool IsFastOrStrongStrike(this DamageOrigin damageOrigin) =>
            damageOrigin == DamageOrigin.FastStrike || IsStrongStrike(damageOrigin);
    }
}
