/*
 * Asset holding the per-rarity colour sets, which the item tooltip copies into its lookup on every
 * model change.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CodeBase.View.Core.Tooltip
{
    [CreateAssetMenu(fileName = "TooltipColors", menuName = "Tooltip/Colors", order = 0)]
    public class TooltipColors : ScriptableObject
    {
      public List<ColorsByRarity> ColorsByRarity;
    }  
}
