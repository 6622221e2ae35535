/*
 * Stackable miscellaneous item with Unique rarity, fixed stats and rarity flags, a fixed
 * description and a sprite loaded from a resource path. It sets no grid footprint itself.
 */
using Assets.CodeBase.Common;
using Mechanics;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Mechanics.Items
{
    public class Gem : Item
    {
        public override ItemType ItemType => ItemType.StackableMisc;

        public Gem(string name, string imagePath)
        {
            Name = name;
            Graphics.InventoryImage = ResourceManager.Get<Sprite>(imagePath);
            FixedStats = true;
            FixedRarity = true;
            ItemRarity = ItemRarity.Unique;
            Description = "Marvelous gem";
        }

        public Gem() { }
    }
}
