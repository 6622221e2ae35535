/*
 * Keeps one tab of a button group marked as selected. It swaps each button's sprite between the
 * button's selected and disabled sprites, recolours the matching label, and reports the new index
 * through OnTabChanged. TabButtons and TabTexts are paired by index, so both lists need the same
 * length and SelectedTabIndex must be a valid index into them.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace View.Controllers.Items
{
    public class TabGroup : MonoBehaviour
    {
        public List<Button> TabButtons;
        public List<TextMeshProUGUI> TabTexts;
        public Color NormalTextColor;
        public Color SelectedTextColor;
        public int SelectedTabIndex;
        public int CurrentIndex { get; private set; }
        public Action<int> OnTabChanged;

        private void Awake()
        {
            CurrentIndex = SelectedTabIndex;

            for (int i = 0; i < TabButtons.Count; i++)
            {
                // Copying the loop variable gives each listener its own index. Capturing i
                // directly would leave every listener with the final value of i.
                int index = i;
                TabButtons[i].onClick.AddListener(() => OnTabClicked(index));
            }

            // At startup only the button gets its selected sprite. The initial tab's label keeps
            // its current colour until the first click.
            SetSelection(TabButtons[CurrentIndex]);
        }

        private void OnTabClicked(int index)
        {
            RemoveSelection(TabButtons[CurrentIndex]);
            RemoveSelection(TabTexts[CurrentIndex]);
            CurrentIndex = index;
            SetSelection(TabButtons[CurrentIndex]);
            SetSelection(TabTexts[CurrentIndex]);
            OnTabChanged?.Invoke(index);
        }

        private void SetSelection(Button button) =>
            button.image.sprite = button.spriteState.selectedSprite;

        private void SetSelection(TextMeshProUGUI text) =>
            text.color = SelectedTextColor;

        private void RemoveSelection(Button button) =>
            button.image.sprite = button.spriteState.disabledSprite;

        private void RemoveSelection(TextMeshProUGUI text) =>
            text.color = NormalTextColor;
    }
}
