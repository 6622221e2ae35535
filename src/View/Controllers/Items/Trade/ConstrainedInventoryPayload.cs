/*
 * Carries a constrained inventory's items, limits, change callback and owning component from
 * ConstrainedInventory.Open to the view that edits them. Items is the owner's current list itself,
 * not a copy.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using Mechanics;

namespace View.Controllers.Items.Trade
{
    public class ConstrainedInventoryPayload
    {
        public List<Item> Items;
        public int MaxCount;
        public List<ItemType> Types;
        public List<ItemPrototypeId> Prototypes;
        public Action<List<Item>> ChangedCallback;
        public ConstrainedInventory ConstrainedInventory;
    }
}
