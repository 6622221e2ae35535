/*
 * Shows a single buy or sell offer, with the item icon, a quantity picker and a running total
 * price. Set fills the view and adds listeners to the accept, cancel and arrow buttons. SetDefault
 * hides the view and removes those listeners, so every Set has to be followed by SetDefault before
 * the next Set, or the handlers pile up. Accept passes the chosen count to the buy callback and
 * then resets the view.
 */
using System;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.Dialogs;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace View.Controllers.Items.Trade
{
    public class DealView : MonoBehaviour
    {
        public TextMeshProUGUI Text;
        public TextMeshProUGUI PriceText;
        public Button AcceptButton;
        public Button CancelButton;
        public GameObject Unstackable;
        public Image UnstackableIcon;
        public GameObject Stackable;
        public Image StackableIcon;
        public TextMeshProUGUI CountText;
        public Button ArrowUp;
        public Button ArrowDown;

        /// <summary>
        /// Quantity currently chosen. Limited above by _maxCount through the up arrow only.
        /// </summary>
        private int _count = 1;
        private int _maxCount = 1;
        private int _price;
        private Action _cancel;

        public void Set(Item item, Action<Item, int> buy, int price, string text, Action cancel)
        {
            _price = price;
            // The upper limit is the size of the offered stack.
            _maxCount = item.Quantity;
            _cancel = cancel;
            Text.text = text;
            // The count and price are refreshed before the view is shown, so a stale total never
            // appears.
            UpdateStackableInfo();
            gameObject.SetActive(true);
            // Stackable items use one panel and all others use another; SetDefault hides both.
            if (item is StackableItem)
            {
                Stackable.SetActive(true);
                StackableIcon.sprite = item.Graphics.InventoryImage;
            }
            else
            {
                Unstackable.SetActive(true);
                UnstackableIcon.sprite = item.Graphics.InventoryImage;
            }

            AcceptButton.onClick.AddListener(() => Do(buy, item));
            CancelButton.onClick.AddListener(() => _cancel?.Invoke());

            ArrowUp.onClick.AddListener(IncreaseItems);
            ArrowDown.onClick.AddListener(DecreaseItems);
        }

        public void SetDefault()
        {
            // _price and _maxCount are left unchanged here because the next Set overwrites them.
            _count = 1;
            gameObject.SetActive(false);
            Stackable.SetActive(false);
            Unstackable.SetActive(false);
            ArrowUp.interactable = true;
            AcceptButton.onClick.RemoveAllListeners();
            CancelButton.onClick.RemoveAllListeners();
            ArrowUp.onClick.RemoveAllListeners();
            ArrowDown.onClick.RemoveAllListeners();
        }

        private void Do(Action<Item, int> buy, Item item)
        {
            buy(item, _count);
            // Resets the view after every buy callback, including one that fails and opens an
            // alert instead.
            SetDefault();
        }

        private void IncreaseItems()
        {
            _count++;
            UpdateStackableInfo();
        }

        private void DecreaseItems()
        {
            _count--;
            // Going below 1 cancels the offer. Cancel callbacks in TradeDialog call SetDefault,
            // which sets the count back to 1 before the refresh below.
            if (_count <= 0)
                _cancel?.Invoke();
            UpdateStackableInfo();
        }

        private void UpdateStackableInfo()
        {
            // The up arrow is disabled once the count reaches the stack size. With a maximum of 3,
            // it turns off at count 3.
            ArrowUp.interactable = _count < _maxCount;
            CountText.text = _count.ToString();
            // Total is count times unit price. For example, 3 × 15 shows 45.
            PriceText.text = (_count * _price).ToString();
        }
    }
}
