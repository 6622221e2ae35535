/*
 * Graph node naming an ally and a cast index (default 1), tagged with the AllyCastForDuration
 * ability Id.
 */
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using XNode;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("AllyCastForDurationNode")]
    [Node.NodeTint("#01579b")]
    public class AllyCastForDurationNode : SequenceNode
    {
        public CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition Ally;
        public int CastIndex = 1;

        public override BossAbility Id => BossAbility.AllyCastForDuration;
    }
}
