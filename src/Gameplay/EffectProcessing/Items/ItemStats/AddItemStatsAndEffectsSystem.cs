/*
 * On every run, applies the stats and effects of each item entity that has EquippedRequest and
 * Item. Every non-zero stat becomes an affection from the player on the player, and every
 * mandatory and regular effect description becomes an effect on the player tagged with the item
 * entity's Id. The request is then flagged Destructed.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Entitas;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;

namespace Gameplay.EffectProcessing.Items.ItemStats
{
    public class AddItemStatsAndEffectsSystem : IExecuteSystem
    {
        private readonly IGroup<ItemEntity> _equipRequests;

        public AddItemStatsAndEffectsSystem(ItemContext items) => 
            _equipRequests = items.GetGroup(ItemMatcher.AllOf(ItemMatcher.EquippedRequest, ItemMatcher.Item));

        public void Execute()
        {
            // Setting Destructed does not take the entity out of this group, so it stays here
            // until cleanup. The stats-and-effects feature runs item cleanup after this system, so
            // each request is applied only once.
            foreach (var itemEntity in _equipRequests)
            {
                ProcessStats(itemEntity);
                ProcessEffects(itemEntity);
                itemEntity.isDestructed = true;
            }
        }

        private static void ProcessStats(ItemEntity itemEntity)
        {
            foreach (var (stat, value) in itemEntity.Item.Stats)
            {
                // Zero-valued stats are skipped, so no affection is created that would change
                // nothing.
                if (value == 0)
                    continue;
                
                itemEntity
                    .AsAffectionOf()
                    .AddProducer(Player.Get)
                    .AddTarget(Player.Get)
                    .AddStatChanged(stat, value);
            }
        }

        private static void ProcessEffects(ItemEntity itemEntity)
        {
            // Null and empty lists are both skipped. ReplaceItemId stamps each created effect with
            // the item entity's Id, and RemoveItemStatsAndEffectsSystem uses that Id to find the
            // effect again when the item is unequipped.
            if (itemEntity.Item.MandatoryEffects.IsNullOrEmpty() == false)
                foreach (var effectDescription in itemEntity.Item.MandatoryEffects)
                    effectDescription
                        .AsEffect(Player.Get, Player.Get).ReplaceItemId(itemEntity.Id);

            if (itemEntity.Item.Effects.IsNullOrEmpty() == false)
                foreach (var effectDescription in itemEntity.Item.Effects)
                    effectDescription
                        .AsEffect(Player.Get, Player.Get).ReplaceItemId(itemEntity.Id);
        }
    }
}
