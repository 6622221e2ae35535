/*
 * Gives lootables an item stats generator and a way to drop a bomb.
 */
using Gameplay.Managers.Loot;

namespace Gameplay.Mechanics.Loot.Lootables
{
    public interface ILootContext
    {
        IItemStatsGenerator ItemStatsGenerator { get; }
        void DropBomb();
    }
}
