/*
 * A loot outcome that puts nothing in the container and instead triggers the context's bomb.
 */
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using UnityEngine.Scripting;

namespace Gameplay.Mechanics.Loot.Lootables
{
    [Preserve]
    public class TrapLootable : ILootable
    {
        public void Drop(LootContainer lootContainer, ILootContext lootContext) => lootContext.DropBomb();
    }
}
