/*
 * Handles a shift-click on a stackable inventory item that holds more than one unit: half of the
 * stack goes into the global selection, and the inventory is told an item of that prototype was
 * removed. Without shift held, or for an item that can't be split, it returns false and leaves the
 * click unhandled.
 */
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.View.Core.Selection;
using UnityEngine;

namespace View.Controllers.Items
{
    public class SplitItemClickProcessor : IInventoryClickProcessor
    {
        public bool Process(Item item, GenericInventory inventory)
        {
            if (!Input.GetKey(KeyCode.LeftShift) &&
                !Input.GetKey(KeyCode.RightShift))
                return false;

            if (item is not StackableItem stackable ||
                stackable.Quantity <= 1)
                return false;

            Selected.Item = stackable.TakeHalf();
            inventory.OnItemRemoved(new InventoryItemEventArgs(stackable.PrototypeId));
            return true;
        }
    }
}
