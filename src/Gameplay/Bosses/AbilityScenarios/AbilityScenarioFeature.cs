/*
 * Bundles the boss ability-scenario systems into one Entitas feature. They run in the order they
 * are added: request, pick, wait for the delay to end, interrupt, then the parallel check.
 */
using CodeBase.Gameplay.Bosses.AbilityScenarios.Systems;
using Gameplay.Bosses.AbilityScenarios.Systems;
using Infrastructure.Injection.Systems;

namespace Gameplay.Bosses.AbilityScenarios
{
    public class AbilityScenarioFeature : Feature
    {
        public AbilityScenarioFeature(ISystemFactory systems)
        {
            Add(systems.Create<RequestNextAbilitySequenceSystem>());
            Add(systems.Create<PickNextAbilitySequenceSystem>());
            Add(systems.Create<WaitActiveNodeDuration>());
            Add(systems.Create<InterruptActiveAbilitySystem>());
            Add(systems.Create<CheckParallelAbilitySequenceSystem>());
        }
    }
}
