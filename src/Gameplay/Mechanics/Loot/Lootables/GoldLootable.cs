/*
 * Adds a random amount of gold to the loot container. Unity's integer Random.Range excludes
 * MaxAmount, so 5..10 yields 5 to 9.
 */
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using UnityEngine.Scripting;
using UnityEngine;

namespace Gameplay.Mechanics.Loot.Lootables
{
    [Preserve]
    public class GoldLootable : ILootable
    {
        public int MinAmount;
        public int MaxAmount;
        
        public void Drop(LootContainer lootContainer, ILootContext lootContext)
        {
            lootContainer.Gold += Random.Range(MinAmount, MaxAmount);
        }
    }
}
