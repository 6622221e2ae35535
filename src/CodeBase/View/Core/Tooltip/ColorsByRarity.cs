/*
 * Holds the colours for one item rarity. The tooltip looks entries up by Rarity and uses them to
 * tint its frame, text, highlights and glow.
 */
using System;
using UnityEngine;

namespace CodeBase.View.Core.Tooltip
{
  [Serializable]
  public class ColorsByRarity
  {
    public Mechanics.ItemRarity Rarity;
    public Color RarityText;
    public Color Frame;
    public Color Description;
    public Color Background;
    public Color HighlightMidTier;
    public Color HighlightHighTier;
    public Color Glow;
  }
}
