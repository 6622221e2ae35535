/*
 * Runs the confirmation step of a trade between the player's inventory and a trader. Buy and Sell
 * each show the item tooltip and a backdrop, then open DealView with a callback (TraderBuy or
 * TraderSell) and an exit action; Sell can also show an alert instead. _exit remembers which exit
 * fits the current dialog so that Close can run it. While a sale is pending, the held item is
 * moved out of the static selection into _target and is restored when the dialog ends without
 * selling the whole stack.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.View.Core.Selection;
using CodeBase.View.Core.Tooltip;
using JetBrains.Annotations;
using Localization;
using Sound;
using UnityEngine;
using View.UI.UIControls;
using Zenject;

namespace View.Controllers.Items.Trade
{
    public class TradeDialog : MonoBehaviour
    {
        public DealView DealView;
        public AlertDialog AlertDialog;
        public GameObject Background;
        public ItemTooltip ItemTooltip;
        private Selected _selected;
        private Inventory _inventory;
        private Tooltips _tooltips;
        public ITrader Trader { set; get; }
        private Item _target;
        /// <summary>
        /// Holds ExitTradeDialog for purchases and ShowItemAndExit for sales; Close invokes it.
        /// </summary>
        private Action _exit;
        private ISoundService _sounds;

        [Inject]
        public void Construct(Selected selected, Inventory inventory, Tooltips tooltips, ISoundService sounds)
        {
            _selected = selected;
            _inventory = inventory;
            _tooltips = tooltips;
            _sounds = sounds;
        }

        public void Buy(Item item)
        {
            ConfigureTooltip(item);
            Background.SetActive(true);
            _exit = ExitTradeDialog;
            DealView.Set(item, TraderBuy, item.Price, TextLocalize("YouBuy"), ExitTradeDialog);
        }

        public void Sell(Item item, int price, bool prompt)
        {
            // With prompt set, a non-quest item is sold as a whole stack at once and no dialog
            // opens. Both operands are always evaluated because the operator is &.
            if (!item.QuestItem & prompt)
            {
                Trader.Sell(item, item.Quantity);
                return;
            }

            ConfigureTooltip(item);
            _selected.HideSelected();
            Background.SetActive(true);
            if (item.QuestItem)
            {
                _sounds.SoundUI.Play(GeneralSoundClip.CannotDropQuestItem);
                AlertDialog.Builder.Message(string.Format(TextLocalize("YouWillNeed"), item.Name)).OkButton(TextLocalize("OK"), ShowItemAndExit).Show();
            }
            else
            {
                // The held item is taken out of the selection for the duration of the deal, so it
                // is not shown in hand or targeted.
                _target = Selected.Item; 
                Selected.Item = null;
                Selected.TargetingItem = null;
                DealView.Set(item, TraderSell, price, TextLocalize("WantToSell"), ShowItemAndExit);    
            }
            
            // Assigned after both branches, so Close restores the held item for an alert as well
            // as for a deal.
            _exit = ShowItemAndExit;
        }

        public void Close()
        {
            _exit?.Invoke();
        }

        private void ConfigureTooltip(Item item)
        {
            _tooltips.Fill(ItemTooltip, item);
            // Fixed anchored offset that places the tooltip beside the dialog.
            ItemTooltip.rectTransform.anchoredPosition = new Vector2(-340, 0);
            ItemTooltip.gameObject.SetActive(true);
        }

        private void ShowItemAndExit()
        {
            // The stashed item is put back only if nothing else was selected in the meantime.
            if (Selected.Item == null)
            {
                Selected.Item = _target;
            }

            _target = null;
            _selected.ShowSelected();
            ExitTradeDialog();
        }

        private void ExitTradeDialog()
        {
            ItemTooltip.gameObject.SetActive(false);
            Background.SetActive(false);
            AlertDialog.gameObject.SetActive(false);
            DealView.SetDefault();
        }

        private void TraderSell(Item item, int count)
        {
            // A partial sale puts the stack back into the selection before Trader.Sell reduces it.
            // Selling 2 of 5 leaves 3 selected. Selling the whole stack drops the stash instead.
            if (item.Quantity > count)
                ShowItemAndExit();
            else
            {
                _target = null;
                ExitTradeDialog();
            }

            Trader.Sell(item, count);
        }

        private void TraderBuy(Item item, int count)
        {
            // Gold is checked here before the trader is asked. With 30 gold, count 2 and price 20,
            // the cost is 40 and the message reports 10 missing.
            if (_inventory.Gold < count * item.Price)
            {
                _sounds.SoundUI.Play(GeneralSoundClip.NotEnoughGold);
                PurchaseError(string.Format(TextLocalize("NotEnoughGold"), (count * item.Price) - _inventory.Gold), TextLocalize("Damn"));
                return;
            }
            // TryBuy returns false when the inventory cannot take the item, and that is shown as a
            // lack of space.
            if (Trader.TryBuy(item, count))
            {
                ExitTradeDialog();
            }
            else
            {
                PurchaseError(TextLocalize("NotEnoughSpace"), TextLocalize("Damn"));
            }
        }

        private void PurchaseError(string message, string button)
        {
            AlertDialog.Builder.Message(message).OkButton(button, ExitTradeDialog).Show();
        }

        private static string TextLocalize(string term)
        {
            // Prefixes the term with the trader menu key path. LocalizeOrWarnAndUseTerm receives
            // the full key.
            return ("Menues/Trader/" + term).LocalizeOrWarnAndUseTerm();
        }
    }
}
