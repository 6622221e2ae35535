/*
 * Represents a single slot in the constrained inventory view. It shows an item's icon and
 * quantity, shows or hides item info on hover, and forwards clicks on itself or its icon to a
 * replaceable click action. Set(null) clears the icon and text and turns hover into a no-op.
 */
using System;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.View.Controllers.Items;
using CodeBase.View.Controllers.Items.FillWithGold;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CodeBase.View.Controllers.ConstrainedContainer;
using TMPro;

namespace View.Controllers.Items.Trade
{
    public class ConstrainedItemEntry : MonoBehaviour, IPointerClickHandler
    {
        public Image Icon;
        public LockAnimate LockAnimate;
        public ViewPointerWatcher IconPointerWatcher;
        public ConstrainedIcons ConstrainedIcons;
        public TextMeshProUGUI QuantityText;
        /// <summary>
        /// Starts as a no-op so clicks before ClickAction is assigned do nothing. ClickAction is
        /// write-only.
        /// </summary>
        private Action<PointerEventData> _clickAction = v => { };

        private void Awake() =>
            IconPointerWatcher.PointerOnClick = OnPointerClick;

        public void Set(Item item)
        {
            Icon.sprite = item?.Graphics.InventoryImage;
            // For a null item the lifted comparison is false, so text shows only when quantity
            // exceeds 1; a single unit or a null item gives empty text.
            QuantityText.text = item?.Quantity > 1 ? item.Quantity.ToString() : "";
            IconPointerWatcher.PointerOnEnter = v => item?.ShowInfo();
            IconPointerWatcher.PointerOnExit = v => item?.HideInfo();
        }

        public void OnPointerClick(PointerEventData eventData) =>
            _clickAction.Invoke(eventData);

        public Action<PointerEventData> ClickAction
        {
            set => _clickAction = value;
        }
    }
}
