/*
 * Graph node for an ally throwing projectiles. The projectile setup comes from a
 * TossProjectileParams, together with a WithoutCastPoint flag, and the node is tagged
 * AllyThrowCustomProjectiles.
 */
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using XNode;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("AllyCustomThrowProjectilesNode")]
    [Node.NodeTint("#302500")]
    public class AllyCustomThrowProjectilesNode : SequenceNode
    {
        public CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition Ally;
        public bool WithoutCastPoint;
        public CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.TossProjectileParams Projectile;

        public override BossAbility Id => BossAbility.AllyThrowCustomProjectiles;
    }
}
