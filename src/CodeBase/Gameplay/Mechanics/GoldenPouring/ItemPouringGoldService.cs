/*
 * Decides whether an item may be made golden, what that costs, and applies the change. MakeGolden
 * first checks eligibility with CanBeGolden. It then compares the player's gold with Price,
 * creates an isLeveledUp entity for the item, marks the ascension golden and durable with full
 * durability, deducts the gold and calls IncreasePrice on the GoldenPouringData taken from
 * progress. ForceMakeGolden applies the same item changes and IncreasePrice with no checks, entity
 * or payment. The player is resolved lazily, only once a purchase gets past eligibility.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.Common.Extensions;
using CodeBase.Data;
using Data.Services;
using Gameplay.EffectProcessing.Items;
using Gameplay.EffectProcessing.Items.ItemAscension;
using Infrastructure.Injection;
using Mechanics;

namespace CodeBase.Gameplay.Mechanics.GoldenPouring
{
    public class ItemPouringGoldService
    {
        private GoldenPouringData _data;
        private readonly LazyResolve<Assets.CodeBase.Gameplay.Player> _player;

        /// <summary>
        /// Item types missing from this table fall back to a multiplier of 1 in Price. Rings are
        /// listed here, but CanBeGolden rejects them, so the ring entry only affects Price.
        /// </summary>
        private System.Collections.Generic.Dictionary<ItemType, float> _multipliersForType = new()
        {
            [ItemType.Ring] = TwentyFive,
            [ItemType.Offhand] = Seven,
            [ItemType.Weapon] = Seven,
            [ItemType.Helmet] = Five,
            [ItemType.Gloves] = Five,
            [ItemType.Body] = Five,
            [ItemType.Boots] = Five
        };

        private const float Five = 5f;
        private const float Seven = 7;
        private const float TwentyFive = 25;

        public ItemPouringGoldService(
            IProgressService progressService,
            LazyResolve<Assets.CodeBase.Gameplay.Player> player)
        {
            _player = player;
            // The progress data object is read once, here, and reused by every later purchase.
            _data = progressService.Progress.GoldenPouringData;
        }

        public bool CanBeGolden(Assets.CodeBase.Gameplay.Mechanics.Items.Item item)
        {
            if (item.Ascension == null)
                return false;
            // An item qualifies only if it has an ascension that is not already durable, broken or
            // golden, has positive MaxDurability, and is not a ring, consumable or stackable misc
            // item.
            return !item.Ascension.Durable
                   && !item.Ascension.Broken
                   && item.Ascension.MaxDurability > 0
                   && !item.Ascension.Golden
                   && !item.IsRing()
                   && !item.IsConsumable()
                   && !item.IsStackableMisc()
                ;
        }

        public int Price(Assets.CodeBase.Gameplay.Mechanics.Items.Item item)
        {
            float multiplier = _multipliersForType.SafeValue(item.ItemType, 1f);
            // For example, a weapon priced 120 costs 120 × 7 = 840, and boots priced 41 cost 205.
            // The int cast drops any fractional part.
            return (int)(item.Price * multiplier);
        }

        public void MakeGolden(Assets.CodeBase.Gameplay.Mechanics.Items.Item item)
        {
            if (!CanBeGolden(item))
                return;

            var player = _player.Value;

            int price = Price(item);
            // With too little gold the method returns before anything is changed, so the item and
            // the progress data stay untouched.
            if (player.Inventory.Gold < price)
                return;

            // The entity is created before the ascension flags change and before gold is removed.
            CreateItemEntity.Empty()
                .AddId(item.InstanceId)
                .AddItem(item)
                .AddAscension(item.Ascension)
                .isLeveledUp = true;

            item.Ascension.Golden = true;
            item.Ascension.Durable = true;
            item.Ascension.Durability = item.Ascension.MaxDurability;

            player.Inventory.RemoveGold(price);

            // Called once per completed purchase, after payment.
            _data.IncreasePrice();
        }

        /// <summary>
        /// Bypasses CanBeGolden and the gold check, so item.Ascension must be non-null here. No
        /// entity is created.
        /// </summary>
        public void ForceMakeGolden(Assets.CodeBase.Gameplay.Mechanics.Items.Item item)
        {
            item.Ascension.Golden = true;
            item.Ascension.Durable = true;
            item.Ascension.Durability = item.Ascension.MaxDurability;

            _data.IncreasePrice();
        }
    }
}
