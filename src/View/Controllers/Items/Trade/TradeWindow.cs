/*
 * Top-level trade screen. It links the trade dialog, the item list and the trade place to one
 * trader's data, and routes list clicks into buying or selling. SetDependencies has to run before
 * Show, because Show and the sell paths read _traderData. Close ends any open dialog, hides the
 * window and removes the close and click subscribers, so each opening must subscribe again.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.View.Core.Selection;
using CodeBase.View.Controllers.Items.Trade;
using Data.Trade;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace View.Controllers.Items.Trade
{
    public class TradeWindow : MonoBehaviour
    {
        public Button CloseButton;
        public TradeDialog TradeDialog;
        public TradePlace TradePlace;
        public TradeInventory TradeInventory;
        public event Action OnCloseClick;

        private TraderData _traderData;

        private void Awake()
        {
            CloseButton.onClick.AddListener(CloseByButton);
        }

        public void SetDependencies(ITrader trader, TraderData traderData)
        {
            TradeDialog.Trader = trader;
            TradePlace.SetDependencies(traderData);
            _traderData = traderData;
        }

        public void Show()
        {
            TradeInventory.OnItemClickAction = OnTradeItemClick;
            gameObject.SetActive(true);
            // The item list is filled after activation, when the window is visible.
            TradeInventory.UpdateItems(_traderData.Items);
        }

        public void QuickSell(Item item)
        {
            // Passes true, so a non-quest item sells its whole stack with no dialog.
            TradeDialog.Sell(item, _traderData.SellPrice(item.Price), true);
        }

        public void UpdateItems(IEnumerable<Item> items)
        {
            TradeInventory.UpdateItems(items);
        }

        public void Close()
        {
            TradeDialog.Close();
            gameObject.SetActive(false);
            // Removing all close handlers means that subscribers from one trading session do not
            // carry over into the next.
            OnCloseClick = null;
            TradeInventory.Close();
        }

        private void CloseByButton()
        {
            OnCloseClick.Invoke();
        }

        private void OnTradeItemClick(Item item)
        {
            // An empty-area click (null) with nothing held is ignored.
            if (Selected.Item == null && item == null)
            {
                return;
            }

            if (Selected.Item == null)
            {
                // When the player holds nothing, clicking a listed item opens the purchase dialog
                // for it.
                TradeDialog.Buy(item);
            }
            else
            {
                // When the player holds an item, any click in the list offers that held item for
                // sale. The clicked row is ignored, and the sale opens the quantity dialog.
                TradeDialog.Sell(Selected.Item, _traderData.SellPrice(Selected.Item.Price), false);
            }
        }
    }
}
