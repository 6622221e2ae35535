/*
 * Body-slot armor whose footprint takes separate width and height. The square boots, gloves and
 * helmet take one size.
 */
using Mechanics;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Mechanics.Items
{
    public class ChestArmor : Armor
    {
        public override ItemType ItemType => ItemType.Body;

        public ChestArmor(string name, int defense, int levelReq, int width, int height, string imagePath)
            : base(name, defense, levelReq, width, height, imagePath) { }

        public ChestArmor() {}
    }
}
