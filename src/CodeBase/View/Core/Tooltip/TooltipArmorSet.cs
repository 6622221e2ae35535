/*
 * Asset listing armor set icons. The item tooltip picks the first entry whose type matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CodeBase.View.Core.Tooltip
{
  [CreateAssetMenu(fileName = "TooltipArmorSet", menuName = "Tooltip/ArmorSet",
    order = 0)]
  public class TooltipArmorSet : ScriptableObject
  {
    public List<ArmorSet> ArmorSets = new();
  }
}
