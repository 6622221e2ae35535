/*
 * Displays one item in a UI slot. Assigning Item sets the Image sprite to the item's inventory
 * image, or clears it when the item is null. SetQuantity shows a count panel only for quantities
 * above one, and IndicateAbsence toggles a marker. On pointer enter, it calls ShowInfo and records
 * a tooltip position offset from the slot's screen rectangle; on pointer exit, it calls HideInfo.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.CodeBase.View.UI.UIControls
{
    public class ItemDisplayController : MonoBehaviour, IPointerEnterHandler,
        IPointerExitHandler
    {
        public GameObject absenceIndicator;
        public GameObject numberPanel;

        private Image _image;
        private Item _item;
        private RectTransform _rectTransform;

        public Item Item
        {
            get { return _item; }
            // RefreshUI uses the Image fetched in Awake, so assigning an item before Awake fails.
            set
            {
                _item = value;
                RefreshUI();
            }
        }

        public float TooltipX { get; private set; }
        public float TooltipY { get; private set; }

        public void Awake()
        {
            _image = GetComponent<Image>();
            _rectTransform = GetComponent<RectTransform>();
        }

        public void IndicateAbsence(bool isAbsent)
        {
            absenceIndicator.SetActive(isAbsent);
        }

        public void SetQuantity(int quantity)
        {
            // Quantities of one, zero or below hide the panel. Otherwise the count goes into the
            // first Text found among the panel's children.
            if (quantity <= 1)
            {
                numberPanel.SetActive(false);
            }
            else
            {
                numberPanel.SetActive(true);
                numberPanel.GetComponentInChildren<Text>().text = quantity.ToString();
            }
        }

        private void RefreshUI()
        {
            if (_item == null)
            {
                _image.sprite = null;
            }
            else
            {
                _image.sprite = _item.Graphics.InventoryImage;
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            Item?.ShowInfo();

            Rect screenRect = _rectTransform.ToScreenRect();

            // The tooltip position is offset from the rect's x and y; for example, a rect at (500,
            // 300) gives a tooltip position of (460, 150).
            TooltipX = screenRect.x - 40;
            TooltipY = screenRect.y - 150;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Item?.HideInfo();
        }
    }
}
