/*
 * Holds one projectile setup together with a delay and a guarantee flag.
 */
namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs
{
    public class AttackProjectileParams
    {
        public TossProjectileParams Projectile;
        public float Delay;
        public bool IsGuaranteed;
    }
}
