/*
 * Runs a grid inventory over a ContainerData. Items occupy rectangles of GridCells, and adds,
 * merges, swaps and removals keep the item list, the cells and each item's ContainerPlacement in
 * step while raising ItemAdded or ItemRemoved. The grid is column-major, with each column being
 * Rows consecutive cells, so FitsHere and FillGrids step by Rows per column and by one per row.
 * Cells flagged IsSuspect from outside choose the target for TryPlaceItem and SwapItem. Stacks
 * left empty are dropped by Update and after Take.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Data.Inventory;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using UnityEngine;

namespace Gameplay.GridItemContainers
{
    public class ContainerModel
    {
        public event Action<InventoryItemEventArgs> ItemAdded;
        public event Action<InventoryItemEventArgs> ItemRemoved;

        public List<GridCell> Grid => _data.Grid;
        public List<Item> Items => _data.Items;
        private int Cols => _data.Columns;
        private int Rows => _data.Rows;

        private readonly ContainerData _data;

        public ContainerModel(ContainerData data)
        {
            _data = data;
        }

        public void Update()
        {
            ClearEmptyStacks();
        }

        /// <summary>
        /// True when there are occupied suspect cells and every one of them holds the same item;
        /// free suspect cells are ignored.
        /// </summary>
        public bool TargetIsSingle()
        {
            var suspected = Grid.Where(x => !x.IsFree && x.IsSuspect).ToList();
            return suspected.Any() && suspected.All(grid => grid.Item == suspected[0].Item);
        }

        public bool HasAnySuspectCell => Grid.Any(x => x.IsSuspect);

        /// <summary>
        /// Puts toSwapWith on the first suspect cell and returns the item left outside: target on
        /// success, toSwapWith when it does not fit, and null if toSwapWith is null. It throws when
        /// no cell is suspect, because First runs before the null check.
        /// </summary>
        public Item SwapItem(Item target, Item toSwapWith)
        {
            var targetCell = Grid.First(x => x.IsSuspect);
            var targetGridIdx = GridIndex(target);

            if (toSwapWith == null)
                return null;

            var removed = target;
            GridCell from;
            // Target's cells are cleared before the fit test so the incoming item can reuse the
            // space target held.
            ClearGridForRemove(target, out from);

            if (FitsHere(toSwapWith, GridIndex(targetCell)))
            {
                Items.Remove(target);
                OnItemRemoved(new InventoryItemEventArgs(target.PrototypeId));

                Place(toSwapWith, GridIndex(targetCell));
                OnItemAdded(new InventoryItemEventArgs(toSwapWith.PrototypeId));

                return removed;
            }

            // The swap failed, so target goes back on its old cells; it never left Items, so no
            // event fires.
            FillGrids(removed, targetGridIdx);
            return toSwapWith;
        }

        public bool TryPlaceItem(Item item)
        {
            // With no suspect cell this passes null, which the overload turns into false.
            var cell = Grid.FirstOrDefault(x => x.IsSuspect);
            return TryPlaceItem(cell, item);
        }

        public bool TryPlaceItem(GridCell targetCell, Item item)
        {
            if (targetCell == null)
                return false;

            var gridIdx = GridIndex(targetCell);
            if (FitsHere(item, gridIdx))
            {
                Place(item, gridIdx);
                OnItemAdded(new InventoryItemEventArgs(item.PrototypeId));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds cell occupancy from each item's stored GridX and GridY; cells are not cleared
        /// first.
        /// </summary>
        public void SyncGridWithItems()
        {
            foreach (var item in _data.Items)
            {
                var gridIndex = _data.PosToGridIndex(item.ContainerPlacement.GridX, item.ContainerPlacement.GridY);
                FillGrids(item, gridIndex);
            }
        }

        private void Place(Item item, int gridIndex)
        {
            FillGrids(item, gridIndex);
            Items.Add(item);
        }

        /// <summary>
        /// Points the placement at the start cell, then marks Width columns by Height rows. With
        /// Rows = 4, a 2x2 item at index 5 fills cells 5, 6, 9 and 10. Nothing is bounds-checked,
        /// so callers test FitsHere first.
        /// </summary>
        private void FillGrids(Item item, int gridIndex)
        {
            item.ContainerPlacement.SetPos(Grid[gridIndex].GridX, Grid[gridIndex].GridY);
            for (var i = 0; i < item.ContainerPlacement.Width; i++)
            {
                Grid[gridIndex + (Rows * i)].PlaceItem(item);

                for (var j = 0; j < item.ContainerPlacement.Height; j++)
                {
                    Grid[gridIndex + j + (Rows * i)].PlaceItem(item);
                }
            }
        }

        /// <summary>
        /// True only when every cell of the rectangle starting at i is inside the grid and free.
        /// The Count - (Width-1)*Rows test keeps the last column in range, and Rows - i % Rows
        /// &gt;= Height stops a wrap into the next column. With Rows = 4, a height-2 item at index
        /// 7 has one row left and is rejected.
        /// </summary>
        private bool FitsHere(Item item, int i)
        {
            var fits = false;

            if (Grid[i].IsFree)
            {
                fits = true;
                for (var a = 0; a < item.ContainerPlacement.Width; a++)
                {
                    if ((i + (Rows * a) < Grid.Count && Grid[i + (Rows * a)].IsFree) && fits &&
                        i < Grid.Count - ((item.ContainerPlacement.Width - 1) * Rows))
                    {
                        for (var j = 0; j < item.ContainerPlacement.Height; j++)
                        {
                            fits = (i + j + (Rows * a) < Grid.Count &&
                                    Grid[i + j + (Rows * a)].IsFree) &&
                                   fits &&
                                   (Rows - (i % Rows) >= item.ContainerPlacement.Height);
                        }
                    }
                    else
                    {
                        fits = false;
                    }
                }
            }

            return fits;
        }

        public bool TryAddItem(Item item, out bool fullyMergedStacks)
        {
            return TryAddItem(item, out fullyMergedStacks, out _);
        }

        /// <summary>
        /// A stackable first merges into the first same-prototype stack that is not full, and
        /// ItemAdded fires for that merge. If Add leaves nothing over, fullyMergedStacks is true.
        /// Any leftover, or a non-stackable item, goes to the lowest index where it fits, and
        /// residue holds it if no spot is found.
        /// </summary>
        public bool TryAddItem(Item item, out bool fullyMergedStacks, out Item residue)
        {
            fullyMergedStacks = false;
            residue = null;

            if (item is StackableItem other)
            {
                var stack = Items.FirstOrDefault(x => x.PrototypeId == other.PrototypeId && !((StackableItem)x).IsFull);
                if (stack != null)
                {
                    OnItemAdded(new InventoryItemEventArgs(item.PrototypeId));
                    item = ((StackableItem) stack).Add(other);

                    if (item == null)
                    {
                        fullyMergedStacks = true;
                        return true;
                    }
                }
            }

            var placed = false;
            residue = item;
            for (int i = 0; i < Grid.Count; i++)
            {
                if (FitsHere(item, i))
                {
                    Place(item, i);
                    placed = true;
                    residue = null;
                    OnItemAdded(new InventoryItemEventArgs(item.PrototypeId));
                    break;
                }
            }

            return placed;
        }

        private bool RemoveItem(Item item)
        {
            var removed = Items.Remove(item);
            if (removed)
            {
                OnItemRemoved(new InventoryItemEventArgs(item.PrototypeId));
            }

            return removed;
        }

        /// <summary>
        /// Clears the item's cells, then removes it from Items. The out value from is its first
        /// cell in grid order, or null if it held none, and ItemRemoved fires only if the item was
        /// listed.
        /// </summary>
        public bool RemoveAndClear(Item item, out GridCell from)
        {
            ClearGridForRemove(item, out from);
            var removed = Items.Remove(item);
            if (removed)
            {
                OnItemRemoved(new InventoryItemEventArgs(item.PrototypeId));
            }

            return removed;
        }

        public bool RemoveAndClear(Item item)
        {
            return RemoveAndClear(item, out _);
        }

        private void ClearGridForRemove(Item removingItem, out GridCell from)
        {
            var cells = Grid.Where(x => x.Item == removingItem).ToList();
            foreach (var gridCell in cells)
            {
                gridCell.ClearItem();
            }

            from = cells.FirstOrDefault();
        }

        /// <summary>
        /// Works on a snapshot because RemoveAndClear changes Items; it removes each stack with
        /// Quantity zero or below, together with its cells.
        /// </summary>
        private void ClearEmptyStacks()
        {
            var items = Items.OfType<StackableItem>().ToList();
            var k = items.Count;
            while (k-- > 0)
            {
                if (items[k].Quantity <= 0)
                    RemoveAndClear(items[k]);
            }
        }

        /// <summary>
        /// An unmatched position yields 0, the first cell, rather than an error.
        /// </summary>
        private int GridIndex(Item item)
        {
            for (var index = 0; index < Grid.Count; index++)
            {
                if (Grid[index].GridX == item.ContainerPlacement.GridX &&
                    Grid[index].GridY == item.ContainerPlacement.GridY)
                {
                    return index;
                }
            }

            return 0;
        }

        private int GridIndex(GridCell cell)
        {
            for (var index = 0; index < Grid.Count; index++)
            {
                if (Grid[index].GridX == cell.GridX &&
                    Grid[index].GridY == cell.GridY)
                {
                    return index;
                }
            }

            return 0;
        }

        public bool Contains(int itemPrototypeId)
        {
            return Items.FirstOrDefault(x => x.PrototypeId == itemPrototypeId) != null;
        }

        /// <summary>
        /// Takes one unit from the first item of this prototype. It returns null when that item is
        /// missing or is not stackable, and a stack this empties is removed at once.
        /// </summary>
        public Item Take(int itemPrototypeId)
        {
            var item = Items.Find(i => i.PrototypeId == itemPrototypeId) as StackableItem;
            if (item == null) return null;

            var took = item.Take(1);
            ClearEmptyStacks();
            return took;
        }

        /// <summary>
        /// Empties both lists without raising ItemRemoved.
        /// </summary>
        public void Clear()
        {
            Items.Clear();
            Grid.ForEach(x => { x.ClearItem(); });
        }

        /// <summary>
        /// Sums Quantity across every item of the prototype, so split stacks count together; the
        /// result is 0 when there are none.
        /// </summary>
        public int Count(int itemPrototypeId)
        {
            return Items.Where(x => x.PrototypeId == itemPrototypeId).Sum(item => item.Quantity);
        }

        private void OnItemAdded(InventoryItemEventArgs e)
        {
            ItemAdded?.Invoke(e);
        }

        private void OnItemRemoved(InventoryItemEventArgs e)
        {
            ItemRemoved?.Invoke(e);
        }
    }
}
