/*
 * Holds one ILoot tree as a ScriptableObject asset. AddToLoot forwards to that tree, and Generate
 * flattens the tree into a list of lootables and lets each one drop into a new LootContainer with
 * the given context.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Gameplay.Mechanics.Loot.Lootables;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Gameplay.Mechanics.Loot
{
    [CreateAssetMenu(menuName = "Greedventory/LootData")]
    public class LootData : SerializedScriptableObject, ILoot
    {
        public ILoot Loot;

        public void AddToLoot(List<ILootable> lootList)
        {
            Loot.AddToLoot(lootList);
        }

        public LootContainer Generate(ILootContext context)
        {
            var lootList = new List<ILootable>();
            Loot.AddToLoot(lootList);

            var lootContainer = new LootContainer();
            
            // Lootables drop in the order the tree added them.
            foreach (var lootable in lootList)
            {
                lootable.Drop(lootContainer, context);
            }
            
            return lootContainer;
        }
    }
}
