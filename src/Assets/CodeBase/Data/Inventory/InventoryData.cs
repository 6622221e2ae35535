/*
 * Player inventory: an 8-row by 10-column grid container, gold counters, quick slots and a
 * separate list of quest items.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Gameplay.GridItemContainers;

namespace Assets.CodeBase.Data.Inventory
{
    public class InventoryData
    {
        public const int ItemQuitSlotsCount = 4;
        public ContainerData ContainerData;
        public int Gold;
        public int TotalGold;

        public Item[] ItemQuickSlots;
        public List<Item> QuestItems;

        public InventoryData()
        {
            // Rows come first in the constructor, giving 8 rows and 10 columns, 80 cells in all.
            ContainerData = new ContainerData(8, 10);
            // Four quick slots, all null until items are assigned.
            ItemQuickSlots = new Item[ItemQuitSlotsCount];
            QuestItems = new List<Item>();
        }
    }
}
