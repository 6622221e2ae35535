/*
 * Pairs an armor set type with the sprite shown for it.
 */
using CodeBase.Gameplay.Mechanics.Items;
using System;
using UnityEngine;

namespace CodeBase.View.Core.Tooltip
{
  [Serializable]
  public class ArmorSet
  {
    public ArmorSetType ArmorSetType;
    public Sprite ArmorSetImage;
  }
}
