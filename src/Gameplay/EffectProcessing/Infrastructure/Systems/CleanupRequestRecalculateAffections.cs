/*
 * On cleanup, destroys affections that carry both a stat-recalculate request and the Destructed
 * flag; requests without Destructed are left alone. The group is copied into Buffer because each
 * destroy changes its membership.
 */
using CodeBase.Gameplay.Mechanics;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.EffectProcessing.Infrastructure.Systems
{
    public class CleanupRequestRecalculateAffections : BufferedCleanupSystem<AffectionEntity>
    {
        private readonly IGroup<AffectionEntity> _requests;

        public CleanupRequestRecalculateAffections(AffectionContext affections) =>
            _requests = affections.GetGroup(AffectionMatcher
                .AllOf(AffectionMatcher.RequestStatRecalculate, AffectionMatcher.Destructed));

        protected override void Cleanup()
        {
            foreach (AffectionEntity affection in _requests.GetEntities(Buffer))
                affection.Destroy();
        }
    }
}
