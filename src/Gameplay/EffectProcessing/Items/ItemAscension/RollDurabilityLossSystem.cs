/*
 * Rolls durability loss for items that carry a durability roll request. Durable items, and items
 * still above zero durability after the roll, are only marked destructed. An item whose durability
 * reaches zero instead gets an ascension resolve request and loses its roll request, which hands
 * it to ResolveAscensionSystem.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Infrastructure.Systems;
using CodeBase.StaticData;
using Entitas;
using Gameplay.Mechanics.Items;
using Random = UnityEngine.Random;

namespace Gameplay.EffectProcessing.Items.ItemAscension
{
    public class RollDurabilityLossSystem : BufferedExecuteSystem<ItemEntity>
    {
        private readonly IGroup<ItemEntity> _durabilityRequests;

        public RollDurabilityLossSystem(ItemContext items) =>
            _durabilityRequests = items.GetGroup(ItemMatcher.AllOf(ItemMatcher.DurabilityRollRequest));

        public override void Execute()
        {
            // Buffered because clearing the roll request takes the entity out of the group during
            // the loop.
            foreach (ItemEntity itemEntity in _durabilityRequests.GetEntities(Buffer))
            {
                if (itemEntity.Ascension.Durable)
                {
                    itemEntity.isDestructed = true;
                    continue;
                }

                if (Random.Range(0f, 1f) < LossDurabilityChance(itemEntity.Ascension))
                {
                    // The loss step defaults to 1 when the item has no DurabilityStep component.
                    int step = itemEntity.hasDurabilityStep ? (int)itemEntity.DurabilityStep : 1;
                    ModifyDurability(itemEntity.Ascension, -step);
                }

                if (itemEntity.Ascension.Durability > 0)
                    itemEntity.isDestructed = true;
                else
                {
                    itemEntity.isAscensionResolveRequest = true;
                    itemEntity.isDurabilityRollRequest = false;
                }
            }
        }

        /// <summary>
        /// Returns the DecreasedChance of the first level entry whose Durability equals the maximum
        /// and whose chance is positive; otherwise it returns the base DurabilityChance. Example:
        /// with a maximum of 5 and an entry at 5 with 0.1, the chance is 0.1. Without such an
        /// entry, the base chance is used.
        /// </summary>
        private float LossDurabilityChance(Ascension ascension)
        {
            if (ascension.LevelsData.IsNullOrEmpty())
                return ascension.DurabilityChance;

            foreach (DurabilityData data in ascension.LevelsData) 
                if (data.Durability == ascension.MaxDurability && data.DecreasedChance > 0)
                    return data.DecreasedChance;

            return ascension.DurabilityChance;
        }

        /// <summary>
        /// The result is clamped to 0..MaxDurability, so a step larger than the remaining
        /// durability stops at 0.
        /// </summary>
        private void ModifyDurability(Ascension ascension, int value)
        {
            ascension.Durability += value;
            ascension.Durability = UnityEngine.Mathf.Clamp(ascension.Durability, 0, ascension.MaxDurability);
        }
    }
}
