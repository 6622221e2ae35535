/*
 * Runs the item stat systems in a fixed order, which the systems rely on. Set bonuses are
 * recomputed before the display reads them. Equip and unequip requests are applied before the item
 * cleanup systems destroy the entities flagged Destructed.
 */
using Gameplay.EffectProcessing.Items.ItemAscension;
using Gameplay.EffectProcessing.Items.ItemStats;
using Infrastructure.Injection.Systems;

namespace Gameplay.EffectProcessing.Items.ItemStats
{
    public class ProcessItemStatsAndEffectsFeature : Feature
    {
        public ProcessItemStatsAndEffectsFeature(ISystemFactory systems)
        {
            // ArmorSetBonusSystem must stay ahead of DisplayBuildSetBonusSystem so the display
            // sees that pass's bonus, and ItemCleanupSystems must stay last.
            Add(systems.Create<ArmorSetBonusSystem>());
            Add(systems.Create<DisplayBuildSetBonusSystem>());
            Add(systems.Create<AddItemStatsAndEffectsSystem>());
            Add(systems.Create<RemoveItemStatsAndEffectsSystem>());
            Add(systems.Create<ItemCleanupSystems>());
        }
    }
}
