/*
 * Randomizes the stats of a given Item; the method returns void.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;

namespace Gameplay.Managers.Loot
{
    public interface IStatsRandomizer
    {
        void Randomize(Item item);
    }
}
