/*
 * Holds the inspector-editable colours and button sprites for a stat row, with each resting entry
 * paired with a highlighted one. DependingStat switches between the two sets as the row is
 * highlighted or unhighlighted.
 */
using System;
using UnityEngine;

namespace CodeBase.View.UI.LevelUp
{
    /// <summary>
    /// Serializable so the palette can be edited inline on whichever component holds it.
    /// </summary>
    [Serializable]
    public class HoveredStatColors
    {
        public Color HighlightColorResting;
        public Color MainTextColor;
        public Color CurrentValueColor;
        public Color ChangeableValueColor;
        public Color ArrowColor;
        public Sprite MinusButtonSprite;
        public Sprite PlusButtonSprite;
        public Color HighlightColor;
        public Color MainTextColorHighlighted;
        public Color CurrentValueColorHighlighted;
        public Color ChangeableValueColorHighlighted;
        public Color ArrowColorHighlighted;
        public Sprite MinusButtonSpriteHighlighted;
        public Sprite MinusButtonSpriteHoverHighlighted;
        public Sprite MinusButtonSpriteDisabledHighlighted;
        public Sprite PlusButtonSpriteHighlighted;
        public Sprite PlusButtonSpriteHoverHighlighted;
        public Sprite PlusButtonSpriteDisabledHighlighted;
    }
}
