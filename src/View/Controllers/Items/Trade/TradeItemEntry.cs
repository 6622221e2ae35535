/*
 * Displays one trader list row: the item's name, price and quantity, and an icon sized to the
 * item's grid footprint. Items wider or taller than two cells use the large icon slot and the rest
 * use the small one. Hovering the chosen icon shows the shared item tooltip next to the row.
 * Clicks are forwarded to whatever action the owning list assigns.
 */
using System;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using View.Components;
using TMPro;

namespace View.Controllers.Items.Trade
{
    public class TradeItemEntry : MonoBehaviour, IPointerClickHandler
    {
        public TextMeshProUGUI ItemNameText;
        public TextMeshProUGUI PriceText;
        public TextMeshProUGUI CountText;
        public GameObject LargeBack;
        public Image LargeIcon;
        public GameObject SmallBack;
        public Image SmallIcon;
        public ViewPointerWatcher IconPointerWatcher;
        public ViewPointerWatcher IconSmallPointerWatcher;
        private Item _item;


        /// <summary>
        /// Write-only: the list replaces the handler each time it rebinds the row.
        /// </summary>
        public Action<PointerEventData> ClickAction
        {
            set => _clickAction = value;
        }

        /// <summary>
        /// Starts as a no-op, so a click before any assignment does nothing instead of throwing.
        /// </summary>
        private Action<PointerEventData> _clickAction = (v) => { };

        public void Set(Item item)
        {
            // A local function rather than a stored value; it is evaluated again for each use
            // below.
            bool ItemIsLarge() => item.ContainerPlacement.Height > 2 ||
                                  item.ContainerPlacement.Width > 2;

            _item = item;
            ItemNameText.text = item.Name;
            PriceText.text = item.Price.ToString();
            // The quantity is shown as an X followed by the count, for example "X12".
            CountText.text = $"X{item.Quantity}";
            if (ItemIsLarge())
            {
                SetIcon(item, LargeIcon);
                SetWatcher(item, IconPointerWatcher);
            }
            else
            {
                SetIcon(item, SmallIcon);
                SetWatcher(item, IconSmallPointerWatcher);
            }

            LargeBack.SetActive(ItemIsLarge());
            SmallBack.SetActive(!ItemIsLarge());
        }

        private void SetWatcher(Item item, ViewPointerWatcher iconPointerWatcher)
        {
            // Only the watcher for the active icon size is rewired; the other keeps whatever
            // handlers it had before.
            iconPointerWatcher.PointerOnEnter =
                (v) => Tooltips.Show(item, false,
                    GetComponent<RectTransform>());
            iconPointerWatcher.PointerOnExit = (v) => Tooltips.Hide();
        }

        private void SetIcon(Item item, Image icon)
        {
            icon.sprite = item.Graphics.InventoryImage;
            // Forty units per grid cell; a 2×3 item gets an 80×120 icon.
            icon.GetComponent<RectTransform>().sizeDelta =
                new Vector2(item.ContainerPlacement.Width * 40,
                    item.ContainerPlacement.Height * 40);
        }

        private void OnDisable()
        {
            // Runs when the list hides this row as surplus, among other cases, and calls HideInfo
            // on the last bound item.
            _item?.HideInfo();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            _clickAction(eventData);
        }
    }
}
