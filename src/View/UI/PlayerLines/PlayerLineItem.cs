/*
 * One clickable dialogue line whose text colour follows the pointer state. Pointer enter, exit,
 * down and up set flags and recolour the text, and a click passes the item to ClickAction.
 * Disabling the object clears every flag, including IsUsed, and enabling it recolours the text
 * from the current flags.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using I2.Loc;
using TMPro;

namespace View.UI.PlayerLines
{
    public class PlayerLineItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        public Color UsedTextColor = new Color(0.6f, 0.52156866f, 0.015686275f, 0.78f);
        public Color PressedTextColor = new Color(0.825f, 0.47f, 0.16f, 1f);
        public Color NormalTextColor = Color.yellow;
        public Color HoverTextColor = new Color32(216, 136, 1, 255);

        public TextMeshProUGUI Text;
        public Localize Localize;
        public string Term;

        public Action<PlayerLineItem> ClickAction;

        public bool IsUsed { get; set; }

        private bool _isPressed;
        private bool _isHover;

        /// <summary>
        /// Term must be assigned before this call, because it is copied into the Localize component
        /// here.
        /// </summary>
        public void SetText(string text)
        {
            Text.text = text;
            Localize.Term = Term;
        }

        private void OnEnable() =>
            UpdateTextColor();

        public void OnPointerEnter(PointerEventData eventData)
        {
            _isHover = true;
            UpdateTextColor();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _isHover = false;
            UpdateTextColor();
        }

        private void OnDisable() =>
            ClearFlags();

        private void ClearFlags()
        {
            _isHover = false;
            _isPressed = false;
            // IsUsed is cleared too, so a reused item needs it set again before it can show as
            // used.
            IsUsed = false;
        }

        private void UpdateTextColor() =>
            Text.color = TextColor();

        private Color TextColor()
        {
            // Precedence is pressed, then hover, then used versus normal: a used line under the
            // pointer shows the hover colour, and shows the pressed colour while pressed.
            if (_isPressed)
                return PressedTextColor;
            
            if (_isHover)
                return HoverTextColor;
            
            return IsUsed ? UsedTextColor : NormalTextColor;
        }

        public void OnPointerClick(PointerEventData eventData) =>
            ClickAction?.Invoke(this);

        public void OnPointerDown(PointerEventData eventData)
        {
            _isPressed = true;
            UpdateTextColor();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _isPressed = false;
            UpdateTextColor();
        }
    }
}
