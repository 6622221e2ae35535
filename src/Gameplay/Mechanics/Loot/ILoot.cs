/*
 * Adds lootables into a list supplied by the caller rather than returning one, so several sources
 * can fill the same list.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Gameplay.Mechanics.Loot.Lootables;
using Mechanics;

namespace Gameplay.Mechanics.Loot
{
    public interface ILoot
    {
        void AddToLoot(List<ILootable> lootList);
    }
}
