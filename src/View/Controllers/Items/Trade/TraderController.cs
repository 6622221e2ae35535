/*
 * Trader in the world, backed by persisted TraderData. It opens the trade window by entering
 * TradeState and carries out the actual stock, gold and inventory changes for purchases and sales.
 * The data is reloaded from the progress service at Start and again each time the window opens,
 * replacing the earlier TraderData object. Purchases add a copy of the item to the inventory.
 * Sales move the sold quantity into the trader's stock flagged as buyback, and the window's list
 * is refreshed after each successful trade.
 */
using System.Collections.Generic;
using Gameplay.Managers.Loot;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.Sound;
using Assets.CodeBase.View.Core.Selection;
using Assets.CodeBase.View.ItemContainers;
using UnityEngine;
using Infrastructure.Identifiers;
using Infrastructure.States.GameplayStates;
using Data.Services;
using Zenject;
using Data.Stats;
using Data.Trade;
using Sound;

namespace View.Controllers.Items.Trade
{
    [RequireComponent(typeof(UniqueId))]
    public class TraderController : MonoBehaviour , ITrader
    {
        /// <summary>
        /// Serialized config passed to the data loader together with this object's UniqueId.
        /// </summary>
        public TraderConfig _traderConfig;
        private TradeWindow _tradeWindow;
        private IProgressService _progressService;
        private TraderData _traderData;
         private GameplayStateMachine _stateMachine;
        private Inventory _inventory;
        private Selected _selected;
        private ISoundService _sounds;
        private PriseRandomizer _priceGenerator;
        private WeaponScalingDmgStatConfig _weaponScalingDmgStatConfig;
        private UniqueId _uniqueId;
        private TraderDataLoader _loader;

        [Inject]
        public void Construct(TradeWindow tradeWindow, GameplayStateMachine stateMachine, Inventory inventory, Selected selected, ISoundService sounds)
        {
            _tradeWindow = tradeWindow;
            _stateMachine = stateMachine;
            _inventory = inventory;
            _selected = selected;
            _sounds = sounds;
            _priceGenerator = new PriseRandomizer();
        }

        [Inject]
        public void ConstructLoader(WeaponScalingDmgStatConfig weaponScalingDmgStatConfig,
            IProgressService progressService)
        {
            _weaponScalingDmgStatConfig = weaponScalingDmgStatConfig;
            _progressService = progressService;
            _uniqueId = GetComponent<UniqueId>();
            // The loader is built from the stat config, the required UniqueId component and the
            // serialized config; LoadData depends on it.
            _loader = new TraderDataLoader(_weaponScalingDmgStatConfig,
                _uniqueId, _traderConfig);
        }

        public void ShowTradeWindow()
        {
            LoadData();
            _tradeWindow.SetDependencies(this, _traderData);
            // The window receives this trader before TradeState is entered with this trader as its
            // argument.
            _stateMachine.Enter<TradeState, ITrader>(this);
        }

        private void Start()
        {
            LoadData();
        }

        private void LoadData() => 
            _traderData = _loader.Load(_progressService.Progress);

        List<Item> ITrader.Items()
        {
            return _traderData.Items;
        }

        public bool TryBuy(Item item, int count = 1)
        {
            // A clone with the requested count goes into the inventory; the trader's own entry is
            // reduced separately below.
            var itemCopy = item.Clone();
            itemCopy.Quantity = count;
            // Stock, gold and the list change only when the inventory accepts the item. There is
            // no gold check here, because TradeDialog makes that check first. Buying 3 at price 10
            // removes 30 gold.
            if (_inventory.TryAddItem(itemCopy))
            {
                _sounds.SoundUI.Play(GeneralSoundClip.BoughtItem);
                _traderData.RemoveItems(item, count);
                _tradeWindow.UpdateItems(_traderData.Items);
                _inventory.RemoveGold(count * item.Price);
                // The bought copy's price is randomized and its buyback flag cleared after it is
                // already in the inventory.
                _priceGenerator.Randomize(itemCopy);
                itemCopy.Buyback = false;
                return true;
            }

            return false;
        }

        public void Sell(Item item, int count)
        {
            _sounds.SoundUI.Play(GeneralSoundClip.SoldItem);
            // The count is clamped to the stack size; asking to sell 7 of 5 sells 5 and takes the
            // whole-stack path.
            if (item.Quantity - count < 0)
                count = item.Quantity;
            // Payment is the trader's sell price per unit times the count.
            _inventory.AddGold(_traderData.SellPrice(item.Price) * count);
            if (item.Quantity - count <= 0)
            {
                // Whole stack: the item leaves the inventory, is marked buyback and moves into the
                // trader's stock, and the selection is cleared.
                _inventory.Generic.RemoveItem(item, true);
                item.Buyback = true;
                _traderData.AddItems(item);
                ItemGameCache.Destroy(item);
                Selected.Item = null;
                _selected.ShowSelected();
            }
            else
            {
                // Partial sale: a buyback clone carries the sold count and the original keeps the
                // rest. Selling 2 of 5 adds a clone of 2 and leaves 3.
                Item itemSale = item.Clone();
                itemSale.Quantity = count;
                itemSale.Buyback = true;
                _traderData.AddItems(itemSale);
                item.Quantity -= count;
                _selected.ShowSelected();
            }

            _tradeWindow.UpdateItems(_traderData.Items);
        }
    }
}
