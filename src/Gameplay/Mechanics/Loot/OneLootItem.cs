/*
 * With probability Chance, adds the configured lootable, the same instance each time, to the list.
 */
using System.Collections.Generic;
using Gameplay.Mechanics.Loot.Lootables;
using UnityEngine.Scripting;
using UnityEngine;

namespace Gameplay.Mechanics.Loot
{
    [Preserve]
    public class OneLootItem : ILoot
    {
        public float Chance;
        public ILootable Loot;

        public void AddToLoot(List<ILootable> lootables)
        {
            if (Random.Range(0f, 1f) < Chance)
                lootables.Add(Loot);
        }
    }
}
