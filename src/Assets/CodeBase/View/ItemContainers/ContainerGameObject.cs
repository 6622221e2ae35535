/*
 * Connects a ContainerModel grid to its Unity view. Initialize creates one cell object for each
 * model cell and syncs the model grid with its items. It then subscribes to the model's add and
 * remove events and places a cached view for each item. Placement, swap and add calls go to the
 * model first, and an item's view moves only after the model's answer. The shared Selected.Item
 * holds the item in hand, and a successful place or swap clears or replaces it. Model events are
 * re-raised through this component's own ItemAdded and ItemRemoved. ContainerModel stays null
 * until Initialize runs.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers;
using Gameplay.GridItemContainers;
using UnityEngine;
using Selected = Assets.CodeBase.View.Core.Selection.Selected;

#endregion

namespace Assets.CodeBase.View.ItemContainers
{
    public class ContainerGameObject : ControllerBase
    {
        [SerializeField] private GameObject _cellPref;
        [SerializeField] private Transform _cellParent;

        /// <summary>
        /// Filled in model order by Initialize, which only appends to it.
        /// </summary>
        protected readonly List<GridCellGameObject> Grid = new();
        protected ContainerModel ContainerModel;
        protected RectTransform RectTransform;

        public event Action<InventoryItemEventArgs> ItemAdded;
        public event Action<InventoryItemEventArgs> ItemRemoved;

        public List<Item> Items => ContainerModel.Items;

        protected override void OnAwake()
        {
            base.OnAwake();
            RectTransform = GetComponent<RectTransform>();
        }

        public override void Update()
        {
            // The null check covers frames that run before Initialize assigns the model.
            ContainerModel?.Update();
        }

        public void Initialize(ContainerModel model)
        {
            ContainerModel = model;
            foreach (GridCell cell in ContainerModel.Grid)
            {
                GridCellGameObject cellGo = Instantiate(_cellPref, _cellParent).GetComponent<GridCellGameObject>();
                cellGo.transform.SetUnityZAndScale();
                cellGo.Init(cell, RectTransform);
                Grid.Add(cellGo);
            }

            // GridCellGameObject.Init clears each model cell's item, so this sync has to come
            // after the loop to restore cell occupancy from the items.
            ContainerModel.SyncGridWithItems();

            ContainerModel.ItemAdded += OnItemAdded;
            ContainerModel.ItemRemoved += OnItemRemoved;
            RefreshItemObjects();
        }

        /// <summary>
        /// ItemGameCache.Get returns the existing view for an item, so calling this again
        /// re-parents and repositions views instead of duplicating them.
        /// </summary>
        public void RefreshItemObjects()
        {
            foreach (Item item in Items) PlaceItemGo(item);
        }

        protected void SwapSelectedItem(Item target)
        {
            if (Selected.Item == null)
                return;
            // SwapItem returns the item that should be selected next. When that differs from the
            // current selection, the previously selected item's view is placed in this container,
            // and the returned item becomes the selection.
            Item newSelected = ContainerModel.SwapItem(target, Selected.Item);
            if (newSelected != Selected.Item) PlaceItemGo(Selected.Item);
            Selected.Item = newSelected;
        }

        protected bool TryPlaceSelectedItem()
        {
            // No cell is passed, so the model picks the position. On failure the selection is
            // kept.
            if (ContainerModel.TryPlaceItem(Selected.Item))
            {
                PlaceItemGo(Selected.Item);
                Selected.Item = null;
                return true;
            }

            return false;
        }

        protected bool TryPlaceSelectedItem(GridCell cell)
        {
            Item item = Selected.Item;
            return TryPlaceItem(item, cell);
        }

        protected bool TryPlaceItem(Item item, GridCell cell)
        {
            if (!ContainerModel.TryPlaceItem(cell, item))
                return false;
            PlaceItemGo(item);
            // Clears the selection even when the item was passed in directly instead of being
            // taken from Selected.Item.
            Selected.Item = null;
            return true;
        }

        public bool TryAddItem(Item item, out Item residue)
        {
            // When the model reports joined, no new view is placed. The residue comes straight
            // from the model.
            bool success = ContainerModel.TryAddItem(item, out bool joined, out residue);
            if (success && !joined)
                PlaceItemGo(item);
            return success;
        }

        private void PlaceItemGo(Item item)
        {
            ItemGameObject go = ItemGameCache.Get(item);
            go.SetRaycastTarget(true);
            go.SetParent(transform);
            go.SetGridPosition();
        }

        /// <summary>
        /// Marks the item invalid when destroy is true and does nothing when it is false.
        /// </summary>
        protected void RemoveItemGo(Item item, bool destroy)
        {
            if (destroy)
                item.MarkInvalid();
        }

        public Item RemoveItem(int itemPrototypeId, bool withGameObject = false)
        {
            // Takes the first item with a matching prototype id, so one call removes at most one
            // of several duplicates. Returns null when none match.
            Item itemToRemove = ContainerModel.Items.FirstOrDefault(x => x.PrototypeId == itemPrototypeId);

            if (itemToRemove == null)
                return null;

            RemoveItem(itemToRemove, withGameObject);
            return itemToRemove;
        }

        public bool RemoveItem(Item item, bool withGameObject = false)
        {
            bool deleted = ContainerModel.RemoveAndClear(item);
            if (deleted && withGameObject)
                RemoveItemGo(item, true);
            return deleted;
        }

        public bool RemoveItem(Item item, out GridCell from, bool removeGameObject = false)
        {
            bool deleted = ContainerModel.RemoveAndClear(item, out from);
            if (deleted && removeGameObject)
                RemoveItemGo(item, true);
            return deleted;
        }

        protected virtual void OnItemAdded(InventoryItemEventArgs e)
        {
            ItemAdded?.Invoke(e);
        }

        public virtual void OnItemRemoved(InventoryItemEventArgs e)
        {
            ItemRemoved?.Invoke(e);
        }

        public bool Contains(ItemPrototypeId itemPrototypeId)
        {
            // The enum id is cast to int, the same raw id form that Count takes.
            return ContainerModel.Contains((int)itemPrototypeId);
        }

        public void Clear()
        {
            ContainerModel.Clear();
        }

        public virtual int Count(int itemId)
        {
            return ContainerModel.Count(itemId);
        }
    }
}
