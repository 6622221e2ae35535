/*
 * Assembles the effect pipeline that runs each frame in this order: area effects are spread onto
 * targets, effects whose targets are destroyed or immune are finalized, the remaining initiators
 * are processed, and then finished initiators and area links are cleaned up.
 */
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Infrastructure.Injection.Systems;

namespace Gameplay.EffectProcessing.Infrastructure
{
    public class EffectsInfrastructureFeature : Feature
    {
        public EffectsInfrastructureFeature(ISystemFactory systems)
        {
            Add(systems.Create<AoeSystem>());
            Add(systems.Create<FinalizeEffectsWithDestroyedTargetsSystem>());
            Add(systems.Create<FinalizeEffectsWithImmuneTargetsSystem>());
            Add(systems.Create<ProcessEffectsSystem>());
            Add(systems.Create<CleanupAffectedSingleInitiators>());
            Add(systems.Create<CleanupAoeAffectionsSystem>());
        }
    }
}
