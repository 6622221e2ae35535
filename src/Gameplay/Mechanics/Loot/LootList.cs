/*
 * Composite ILoot that appends each child's lootables to the shared list in Items order, so nested
 * lists flatten depth first.
 */
using System.Collections.Generic;
using Gameplay.Mechanics.Loot.Lootables;
using UnityEngine.Scripting;

namespace Gameplay.Mechanics.Loot
{
    [Preserve]
    public class LootList : ILoot
    {
        public List<ILoot> Items = new List<ILoot>();

        public void AddToLoot(List<ILootable> lootList)
        {
            foreach (var loot in Items)
            {
                loot.AddToLoot(lootList);
            }
        }
    }
}
