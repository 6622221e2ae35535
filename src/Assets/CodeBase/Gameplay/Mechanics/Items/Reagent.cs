/*
 * Defines a stackable reagent whose name, description and inventory image are set directly through
 * the overrides, with a stack cap of 99.
 */
using UnityEngine;
using Assets.CodeBase.Common;
using Gameplay.GridItemContainers;

namespace Assets.CodeBase.Gameplay.Mechanics.Items
{
  public class Reagent : StackableItem
  {
    public Reagent(string name, string imagePath, string description) : base()
    {
      Name = name;
      Description = description;
      Graphics.InventoryImage = ResourceManager.Get<Sprite>(imagePath);
      Max = 99;
    }
  }
}
