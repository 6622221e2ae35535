/*
 * A loot entry that adds nothing, giving weighted lists an empty outcome.
 */
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using UnityEngine.Scripting;

namespace Gameplay.Mechanics.Loot.Lootables
{
    [Preserve]
    public class NothingLootable : ILootable
    {
        public void Drop(LootContainer lootContainer, ILootContext lootContext)
        {
        }
    }
}
