/*
 * Turns a Ctrl-click on an inventory item into a quick sale at the open trade window.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using UnityEngine;

namespace View.Controllers.Items.Trade
{
    public class SellItemClickProcessor : IInventoryClickProcessor
    {
        public TradeWindow TradeWindow { get; set; }

        /// <summary>
        /// Returns false, leaving the click to other handling, when no trade window is attached or
        /// neither Ctrl key is held. It returns true only after handing the item to QuickSell.
        /// </summary>
        public bool Process(Item item, GenericInventory inventory)
        {
            if (TradeWindow == null)
                return false;

            if (!Input.GetKey(KeyCode.LeftControl) && !Input.GetKey(KeyCode.RightControl))
                return false;

            TradeWindow.QuickSell(item);

            return true;
        }
    }
}
