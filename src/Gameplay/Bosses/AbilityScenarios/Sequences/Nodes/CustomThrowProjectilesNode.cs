/*
 * Sequence node that throws custom projectiles using toss settings, with a flag to skip the cast
 * point.
 */
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("CustomThrowProjectilesNode"), Node.NodeTint("#302500")]
    public class CustomThrowProjectilesNode : SequenceNode 
    {
        public override BossAbility Id => BossAbility.ThrowCustomProjectiles;
        public bool WithoutCastPoint;
        public TossProjectileParams Projectile;
    }
}
