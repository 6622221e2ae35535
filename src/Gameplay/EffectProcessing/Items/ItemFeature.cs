/*
 * Groups item processing into one feature; its only child is the stats-and-effects feature, built
 * through the injected system factory.
 */
using Gameplay.EffectProcessing.Items.ItemStats;
using Infrastructure.Injection.Systems;

namespace Gameplay.EffectProcessing.Items
{
    public class ItemFeature : Feature
    {
        public ItemFeature(ISystemFactory systems)
        {
            Add(systems.Create<ProcessItemStatsAndEffectsFeature>());
        }
    }
}
