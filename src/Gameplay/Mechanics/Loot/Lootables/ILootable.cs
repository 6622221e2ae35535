/*
 * Drop receives the target LootContainer plus an ILootContext for shared services.
 */
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Mechanics;

namespace Gameplay.Mechanics.Loot.Lootables
{
    public interface ILootable
    {
        void Drop(LootContainer lootContainer, ILootContext lootContext);
    }
}
