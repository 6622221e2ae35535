/*
 * Releases an aoe-affection entity once every copy of its area effect is enabled and affected as
 * an initiator. The link is stripped from each copy and from each affection of each copy, and then
 * the aoe-affection is destroyed. Until that point the entity stays in the group and is checked
 * again on every cleanup.
 */
using System.Linq;
using CodeBase.Gameplay.Mechanics;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.Components;
using Gameplay.EffectProcessing.Common;

namespace Gameplay.EffectProcessing.Infrastructure.Systems
{
    public class CleanupAoeAffectionsSystem : BufferedCleanupSystem<EffectEntity>
    {
        private readonly IGroup<EffectEntity> _aoeAffections;

        public CleanupAoeAffectionsSystem(EffectContext effects) =>
            _aoeAffections = effects.GetGroup(EffectMatcher.AllOf(EffectMatcher.AoeAffectionId));

        protected override void Cleanup()
        {
            foreach (EffectEntity aoeAffection in _aoeAffections.GetEntities(Buffer))
            {
                var fxEffects = aoeAffection.Siblings();

                // All is true on an empty list, so an aoe-affection whose area found no targets is
                // destroyed on its first cleanup.
                if (fxEffects.All(x => x.IsSafeEnabled() && x.isAffectedAsInitiator))
                {
                    foreach (EffectEntity triggeredEffect in fxEffects)
                    {
                        // Without the link, CleanupAffectedSingleInitiators can match these copies
                        // on a later cleanup.
                        triggeredEffect.RemoveAoeAffectionLink();
                        triggeredEffect
                            .Affections()
                            .ToList()
                            .ForEach(a => { a.RemoveAoeAffectionLink(); });
                    }

                    aoeAffection.Destroy();
                }
            }
        }
    }
}
