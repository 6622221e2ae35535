/*
 * On cleanup, destroys every affection flagged ProcessingFinished. AffectionsOn already ignores
 * such affections, so destroying them only frees them. The group is copied into Buffer because
 * each destroy changes its membership.
 */
using CodeBase.Gameplay.Mechanics;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.EffectProcessing.Infrastructure.Systems
{
    public class CleanupProcessedAffections : BufferedCleanupSystem<AffectionEntity>
    {
        private readonly IGroup<AffectionEntity> _processed;

        public CleanupProcessedAffections(AffectionContext affections) =>
            _processed = affections.GetGroup(AffectionMatcher.ProcessingFinished);

        protected override void Cleanup()
        {
            foreach (AffectionEntity affection in _processed.GetEntities(Buffer))
                affection.Destroy();
        }
    }
}
