/*
 * Builds the loot for an item chest placed in the scene when it is enabled. Each prototype id is
 * turned into a generated item by the injected stats generator. Without LootData, those items and
 * the fixed Gold form the whole container. With LootData, the generated container is topped up
 * with them. The chest passes itself to LootData.Generate as the ILootContext, which exposes the
 * generator.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay.Mechanics.Loot.Lootables;
using Infrastructure.Identifiers;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Loot
{
    [RequireComponent(typeof(UniqueId))]
    public class GroundItemLootContainer : ItemLootContainerController, ILootContext
    {
        public List<ItemPrototypeId> ItemPrototypes;
        public int Gold;
        public global::Gameplay.Mechanics.Loot.LootData LootData;

        /// <summary>
        /// Set by Zenject injection. Refresh needs it before the chest is enabled with prototypes
        /// to generate.
        /// </summary>
        public global::Gameplay.Managers.Loot.IItemStatsGenerator ItemStatsGenerator { get; private set; }

        [Inject] public void Construct(global::Gameplay.Managers.Loot.IItemStatsGenerator itemStatsGenerator) =>
            ItemStatsGenerator = itemStatsGenerator;

        protected override void OnEnabled()
        {
            base.OnEnabled();
            Refresh();
        }

        private void Refresh()
        {
            // A container that is already assigned is kept, so loot is never rebuilt over existing
            // contents.
            if (LootContainer != null)
                return;

            // This is a deferred LINQ query. The generator runs only when the constructor or
            // AddRange enumerates it.
            var items = ItemPrototypes.Select(ItemStatsGenerator.GenerateByPrototypeId);
            LootContainer container;

            if (LootData == null)
                container = new LootContainer(items, Gold);
            else
            {
                // The generated container is changed in place. The listed items are appended to
                // it, and Gold is added to its gold rather than replacing it.
                container = LootData.Generate(this);
                container.Items.AddRange(items);
                container.Gold += Gold;
            }

            Set(container);
        }

        public void DropBomb()
        {
        }
    }
}
