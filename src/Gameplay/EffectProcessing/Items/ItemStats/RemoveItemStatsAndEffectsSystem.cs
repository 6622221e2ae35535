/*
 * Reverses an equip. For each item entity with UnequippedRequest and Item, the affections and
 * effects stamped with that entity's Id are ended, and the request is then flagged Destructed for
 * cleanup.
 */
using Entitas;
using Gameplay.Components;

namespace Gameplay.EffectProcessing.Items.ItemStats
{
    public class RemoveItemStatsAndEffectsSystem : IExecuteSystem
    {
        private readonly IGroup<ItemEntity> _unequipRequests;
        private readonly AffectionContext _affections;
        private readonly EffectContext _effects;

        public RemoveItemStatsAndEffectsSystem(ItemContext items, AffectionContext affections, EffectContext effects)
        {
            _affections = affections;
            _effects = effects;
            _unequipRequests = items.GetGroup(ItemMatcher.AllOf(ItemMatcher.UnequippedRequest, ItemMatcher.Item));
        }

        public void Execute()
        {
            foreach (var itemEntity in _unequipRequests)
            {
                ProcessStats(itemEntity);
                ProcessEffects(itemEntity);
                itemEntity.isDestructed = true;
            }
        }

        /// <summary>
        /// The lookup goes through the ItemId index, so only affections created for this item
        /// entity are touched. Affections that have already finished are skipped so they are not
        /// finished a second time with the ItemUnequip reason.
        /// </summary>
        private void ProcessStats(ItemEntity itemEntity)
        {
            foreach (var affection in _affections.GetEntitiesWithItemId(itemEntity.Id))
                if(!affection.isProcessingFinished)
                    affection.AsFinished(FinishedReason.ItemUnequip);
        }

        /// <summary>
        /// Effects are flagged Destructed and left for their own context's cleanup to remove.
        /// </summary>
        private void ProcessEffects(ItemEntity itemEntity)
        {
            foreach (var effect in _effects.GetEntitiesWithItemId(itemEntity.Id)) 
                effect.isDestructed = true;
        }
    }
}
