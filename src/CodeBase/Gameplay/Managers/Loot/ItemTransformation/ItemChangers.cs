/*
 * Rewrites the items held in a ConstrainedInventory. ChangeItemRarityBehaviour uses a generator
 * supplied through Zenject injection to build a regenerated copy of every item at NewRarity, then
 * swaps those copies into the container. ChangeItemSizeBehaviour shrinks each item to a single
 * cell in place with ItemCompressor, then creates an entity per item flagged isLeveledUp.
 * PotionChanger is separate: it takes one unit from a potion stack and hands back a fixed
 * prototype item.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using UnityEngine;
using Gameplay.EffectProcessing.Items;
using Gameplay.Managers.Loot;
using Infrastructure.Injection;
using Mechanics;
using View.Controllers.Items.Trade;
using Zenject;
using Item = Assets.CodeBase.Gameplay.Mechanics.Items.Item;

namespace CodeBase.Gameplay.Managers.Loot.ItemTransformation
{
    public class ChangeItemRarityBehaviour : Assets.CodeBase.View.Controllers.ControllerBase
    {
        public ConstrainedInventory ItemContainer;
        public ItemRarity NewRarity;

        /// <summary>
        /// Set only by the injected Construct, so injection must have run before ChangeRarity is
        /// called.
        /// </summary>
        private IItemStatsGenerator _generator;

        [Inject]
        private void Construct(IItemStatsGenerator generator)
        {
            _generator = generator;
        }

        public void ChangeRarity()
        {
            // The list is materialized before the Clear below because Select is deferred over
            // ItemContainer.Items; clearing first would leave nothing to regenerate.
            var newItems = new List<Item>(ItemContainer.Items.Select(item =>
                _generator.RegenerateWithNewRarity(item, NewRarity)));

            ItemContainer.Items.Clear();
            ItemContainer.Items.AddRange(newItems);
        }
    }

    public class ChangeItemSizeBehaviour : Assets.CodeBase.View.Controllers.ControllerBase
    {
        public ConstrainedInventory ItemContainer;

        public void ChangeSize()
        {
            var itemCompressor = new ItemCompressor();
            foreach (var item in ItemContainer.Items)
            {
                // Mutates the item in place; the returned reference is the same item.
                itemCompressor.CompressToSingleCell(item);
                // Builds the same id, item, ascension and isLeveledUp entity that MakeGolden
                // creates.
                CreateItemEntity.Empty()
                    .AddId(item.InstanceId)
                    .AddItem(item)
                    .AddAscension(item.Ascension)
                    .isLeveledUp = true;
            }
        }
    }

    public class ItemCompressor
    {
        private const string CompressedItemImagePath = "Gameplay/Items/Misc/FacetedSpark";

        public Item CompressToSingleCell(Item item) => CompressToInventorySize(item, 1, 1);

        /// <summary>
        /// Writes the new dimensions onto the item's own placement and returns that same instance,
        /// so every holder of the item sees the new size.
        /// </summary>
        private Item CompressToInventorySize(Item item, int newWidth, int newHeight)
        {
            item.ContainerPlacement.Height = newHeight;
            item.ContainerPlacement.Width = newWidth;
            return item;
        }
    }

    public class PotionChanger
    {
        public Item ImprovePotion(Item item)
        {
            // Items that are not potions are returned untouched and keep their quantity.
            if (item.ItemType != ItemType.Potion) return item;

            // One unit leaves the source stack and a separate item with quantity 1 is returned.
            // For example, a stack of 3 becomes 2 plus one new item.
            var newItem = Repo.Items.Get(ItemPrototypeId.PotionOfIncredibleVigor);
            item.Quantity--;
            newItem.Quantity = 1;
            return newItem;
        }
    }
}
