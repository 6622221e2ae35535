/*
 * Shows one stat row on the level-up screen as two columns, the current base and gear values and
 * the values they would become, with an arrow for each. Setup fills both columns with the old
 * values. SetValues then overwrites only the new column and records whether the stat changed, and
 * the highlight pair restyles the row on hover. The recorded change flag is the state these
 * methods share: it keeps the changed colour on the new values in either hover state.
 */
using Mechanics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CodeBase.View.UI.LevelUp
{
    public class DependingStat : MonoBehaviour
    {
        public StatsMain StatId;
        public TextMeshProUGUI TitleText;
        public TextMeshProUGUI CurrentBaseValueText;
        public TextMeshProUGUI NewBaseValueText;
        public TextMeshProUGUI CurrentGearValueText;
        public TextMeshProUGUI NewGearValueText;
        public Image Highlight;
        public Image BaseArrowImage;
        public Image GearArrowImage;
        public HoveredStatColors Colors;
        public Color UnchangedStatValueColor;
        public Color ChangedStatValueColor;

        /// <summary>
        /// Set by SetValues and read by both highlight methods, so a changed value keeps
        /// ChangedStatValueColor as hover turns on and off.
        /// </summary>
        private bool _isChanged;

        /// <summary>
        /// Resets the row to a no-change preview: with oldBaseValue "12", both base texts read "12"
        /// in the unchanged colour. The change flag is left as it was.
        /// </summary>
        public void Setup(string oldBaseValue, string oldGearValue)
        {
            CurrentBaseValueText.text = oldBaseValue;
            NewBaseValueText.text = oldBaseValue;
            CurrentGearValueText.text = oldGearValue;
            NewGearValueText.text = oldGearValue;
            NewBaseValueText.color = UnchangedStatValueColor;
            NewGearValueText.color = UnchangedStatValueColor;
        }

        public void SetValues(string baseValue, string gearValue, bool statIsChanged)
        {
            NewBaseValueText.text = baseValue;
            NewGearValueText.text = gearValue;
            _isChanged = statIsChanged;
            NewBaseValueText.color = statIsChanged ? ChangedStatValueColor : UnchangedStatValueColor;
            NewGearValueText.color = statIsChanged ? ChangedStatValueColor : UnchangedStatValueColor;
        }
        
        public void HighlightStat()
        {
            Highlight.color = Colors.HighlightColor;
            TitleText.color = Colors.MainTextColorHighlighted;
            CurrentBaseValueText.color = Colors.CurrentValueColorHighlighted;
            CurrentGearValueText.color = Colors.CurrentValueColorHighlighted;
            NewBaseValueText.color = _isChanged ? ChangedStatValueColor : Colors.CurrentValueColorHighlighted;
            NewGearValueText.color = _isChanged ? ChangedStatValueColor : Colors.CurrentValueColorHighlighted;
            BaseArrowImage.color = Colors.ArrowColorHighlighted;
            GearArrowImage.color = Colors.ArrowColorHighlighted;
        }

        public void UnhighlightStat()
        {
            Highlight.color = Colors.HighlightColorResting;
            TitleText.color = Colors.MainTextColor;
            CurrentBaseValueText.color = Colors.CurrentValueColor;
            CurrentGearValueText.color = Colors.CurrentValueColor;
            NewBaseValueText.color = _isChanged ? ChangedStatValueColor : UnchangedStatValueColor;
            NewGearValueText.color = _isChanged ? ChangedStatValueColor : UnchangedStatValueColor;
            BaseArrowImage.color = Colors.ArrowColor;
            GearArrowImage.color = Colors.ArrowColor;
        }
    }
}
