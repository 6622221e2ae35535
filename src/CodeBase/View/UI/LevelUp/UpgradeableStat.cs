/*
 * One primary stat row in the level-up window, showing the baseline and pending value with plus
 * and minus buttons and a hover highlight. The owning window must call Setup to store the
 * callbacks and baseline. After that, clicks and hover are passed on as this row's stat id, and
 * all game logic stays with the window. Start captures the buttons' sprite states from their
 * current setup so highlighting can swap them and unhighlighting can restore them.
 */
using System;
using System.Collections.Generic;
using Mechanics;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using View.Controllers.Items;

namespace CodeBase.View.UI.LevelUp
{
    public class UpgradeableStat : MonoBehaviour
    {
        public StatsMain StatId;
        public TextMeshProUGUI TitleText;
        public TextMeshProUGUI CurrentValueText;
        public TextMeshProUGUI NewValueText;
        public ViewPointerWatcher HoverWatcher;
        public List<ViewPointerWatcher> ButtonHoverWatchers;
        public Image Highlight;
        public Image MinusButtonImage;
        public Image PlusButtonImage;
        public Button MinusButton;
        public Button PlusButton;
        public HoveredStatColors Colors;
        public Color UnchangedStatValueColor;
        public Color ChangedStatValueColor;
        /// <summary>
        /// Read by the window to find other rows to clear when a new one is hovered.
        /// </summary>
        public bool IsHighlighted { get; private set; }
        private Action<StatsMain> _onPlusClicked;
        private Action<StatsMain> _onMinusClicked;
        private Action<bool, StatsMain> _onHover;
        /// <summary>
        /// Baseline from Setup; SetValue compares against it to choose the colour.
        /// </summary>
        private float _oldValue;
        private SpriteState _minusButtonResting;
        private SpriteState _minusButtonHighlighted;
        private SpriteState _plusButtonResting;
        private SpriteState _plusButtonHighlighted;

        private void Start()
        {
            PlusButton.onClick.AddListener(AddStat);
            MinusButton.onClick.AddListener(SubtractStat);
            HoverWatcher.PointerOnEnter += OnHoverStarted;
            HoverWatcher.PointerOnExit += OnHoverEnded;
            // Hovering a button also starts the row's hover, but only the row's own watcher
            // reports exit.
            foreach (var h in ButtonHoverWatchers)
            {
                h.PointerOnEnter += OnHoverStarted;
            }

            // Resting states are captured before any highlight so UnhighlightStat can restore
            // them. The highlighted states change only the disabled and highlighted sprites and
            // keep the pressed and selected sprites.
            _minusButtonResting = MinusButton.spriteState;
            _plusButtonResting = PlusButton.spriteState;
            _minusButtonHighlighted = new SpriteState()
            {
                disabledSprite = Colors.MinusButtonSpriteDisabledHighlighted,
                highlightedSprite = Colors.MinusButtonSpriteHoverHighlighted,
                pressedSprite = _minusButtonResting.pressedSprite,
                selectedSprite = _minusButtonResting.selectedSprite,
            };
            _plusButtonHighlighted = new SpriteState()
            {
                disabledSprite = Colors.PlusButtonSpriteDisabledHighlighted,
                highlightedSprite = Colors.PlusButtonSpriteHoverHighlighted,
                pressedSprite = _plusButtonResting.pressedSprite,
                selectedSprite = _plusButtonResting.selectedSprite,
            };
        }

        private void OnDestroy()
        {
            PlusButton.onClick.RemoveListener(AddStat);
            MinusButton.onClick.RemoveListener(SubtractStat);
            HoverWatcher.PointerOnEnter -= OnHoverStarted;
            HoverWatcher.PointerOnExit -= OnHoverEnded;
            foreach (var h in ButtonHoverWatchers)
            {
                h.PointerOnEnter -= OnHoverStarted;
            }
        }

        public void Setup(
            Action<StatsMain> onPlusClicked,
            Action<StatsMain> onMinusClicked,
            Action<bool, StatsMain> onHover,
            float oldValue
        )
        {
            _onPlusClicked = onPlusClicked;
            _onMinusClicked = onMinusClicked;
            _onHover = onHover;
            _oldValue = oldValue;
            
            // Both texts start at the baseline in the unchanged colour until SetValue draws a
            // pending value.
            var currentValueString = oldValue.ToString();
            CurrentValueText.text = currentValueString;
            NewValueText.text = currentValueString;
            NewValueText.color = UnchangedStatValueColor;
        }

        public void SetValue(float value)
        {
            NewValueText.text = value.ToString();
            // Only values above the baseline get the changed colour; an equal value, such as 10
            // against a baseline of 10, stays in the unchanged colour.
            NewValueText.color = 
                value > _oldValue
                    ? ChangedStatValueColor 
                    : UnchangedStatValueColor;
        }

        public void DisablePlusButton()
        {
            PlusButton.interactable = false;
        }

        public void EnablePlusButton()
        {
            PlusButton.interactable = true;
        }

        public void DisableMinusButton()
        {
            MinusButton.interactable = false;
        }

        public void EnableMinusButton()
        {
            MinusButton.interactable = true;
        }

        private void OnHoverStarted(PointerEventData obj)
        {
            // The window is told first and clears other highlighted rows, then this row highlights
            // itself.
            _onHover?.Invoke(true, StatId);
            HighlightStat();
        }

        private void OnHoverEnded(PointerEventData obj)
        {
            _onHover?.Invoke(false, StatId);
            UnhighlightStat();
        }

        public void HighlightStat()
        {
            // Title and current value are recoloured but NewValueText is not, so its changed
            // colour survives hovering.
            IsHighlighted = true;
            Highlight.color = Colors.HighlightColor;
            TitleText.color = Colors.MainTextColorHighlighted;
            CurrentValueText.color = Colors.MainTextColorHighlighted;
            MinusButton.spriteState = _minusButtonHighlighted;
            MinusButtonImage.sprite = Colors.MinusButtonSpriteHighlighted;
            PlusButton.spriteState = _plusButtonHighlighted;
            PlusButtonImage.sprite = Colors.PlusButtonSpriteHighlighted;
        }

        public void UnhighlightStat()
        {
            IsHighlighted = false;
            Highlight.color = Colors.HighlightColorResting;
            TitleText.color = Colors.MainTextColor;
            CurrentValueText.color = Colors.MainTextColor;
            MinusButton.spriteState = _minusButtonResting;
            MinusButtonImage.sprite = Colors.MinusButtonSprite;
            PlusButton.spriteState = _plusButtonResting;
            PlusButtonImage.sprite = Colors.PlusButtonSprite;
        }

        private void AddStat()
        {
            // The null-conditional call ignores clicks that arrive before Setup has stored the
            // callbacks.
            _onPlusClicked?.Invoke(StatId);
        }

        private void SubtractStat()
        {
            _onMinusClicked?.Invoke(StatId);
        }
    }
}
