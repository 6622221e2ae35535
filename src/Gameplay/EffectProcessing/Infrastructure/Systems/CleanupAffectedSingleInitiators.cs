/*
 * Destroys initiator effects that have been affected as initiators. Copies made by area effects
 * are skipped, because their AoeAffectionLink keeps them until CleanupAoeAffectionsSystem strips
 * the link once all siblings are affected.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.EffectProcessing.Infrastructure.Systems
{
    public class CleanupAffectedSingleInitiators : BufferedCleanupSystem<EffectEntity>
    {
        private readonly IGroup<EffectEntity> _affectedInitiators;

        public CleanupAffectedSingleInitiators(EffectContext effects)
        {
            _affectedInitiators = effects.GetGroup(EffectMatcher
                .AllOf(EffectMatcher.Initiator, EffectMatcher.AffectedAsInitiator)
                .NoneOf(EffectMatcher.AoeAffectionLink));
        }

        protected override void Cleanup()
        {
            // Buffered because destroying an effect removes it from the group while the loop runs.
            foreach (EffectEntity effect in _affectedInitiators.GetEntities(Buffer))
                effect.Destroy();
        }
    }
}
