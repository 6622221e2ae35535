/*
 * Boots-slot armor with a square size-by-size footprint; the parameterless constructor leaves
 * every field at its default.
 */
using Mechanics;

namespace Assets.CodeBase.Gameplay.Mechanics.Items
{
    public class Boots : Armor
    {
        public override ItemType ItemType => ItemType.Boots;

        public Boots(string name, int defense, int levelReq, int size, string imagePath) 
            : base(name, defense, levelReq, size, size, imagePath) { }

        public Boots() {}
    }
}
