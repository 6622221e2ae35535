/*
 * Gloves-slot armor with a square size-by-size footprint; the parameterless constructor leaves
 * fields at their defaults.
 */
using Mechanics;

namespace Assets.CodeBase.Gameplay.Mechanics.Items
{
    public class Gloves : Armor
    {
        public override ItemType ItemType => ItemType.Gloves;

        public Gloves(string name, int defense, int levelReq, int size, string imagePath) 
            : base(name, defense, levelReq, size, size, imagePath) {}

        public Gloves() {}
    }
}
