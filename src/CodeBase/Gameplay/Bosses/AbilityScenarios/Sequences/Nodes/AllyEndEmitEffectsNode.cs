/*
 * Graph node that only lists the allies it concerns, tagged with the AllyEndEmitEffects ability
 * Id.
 */
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using XNode;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("AllyEndEmitEffectsNode")]
    [Node.NodeTint("#09294e")]
    public class AllyEndEmitEffectsNode : SequenceNode
    {
        public System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition> Allies;

        public override BossAbility Id => BossAbility.AllyEndEmitEffects;
    }
}
