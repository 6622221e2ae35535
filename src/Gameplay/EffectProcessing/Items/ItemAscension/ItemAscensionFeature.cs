/*
 * Groups the item ascension systems into one feature. It runs them in the order added: spender
 * creation, turning spenders into roll requests, rolling loss, resolving ascension and level-ups,
 * breaking items, and finally refreshing stats and effects.
 */
using Gameplay.EffectProcessing.Affection.StatChanges;
using Infrastructure.Injection.Systems;

namespace Gameplay.EffectProcessing.Items.ItemAscension
{
    public class ItemAscensionFeature : Feature
    {
        public ItemAscensionFeature(ISystemFactory systems)
        {
            Add(systems.Create<CreateDurabilityWalkSpenderSystem>());
            Add(systems.Create<CreateDurabilityDamageSpenderSystem>());
            Add(systems.Create<CreateDurabilityParrySpenderSystem>());
            Add(systems.Create<CreateDurabilityBlockSpenderSystem>());
            // Placed after the four spender systems above, because a feature executes its systems
            // in the order they are added.
            Add(systems.Create<FindItemsForRollDurabilitySystem>());
            Add(systems.Create<RollDurabilityLossSystem>());
            Add(systems.Create<ResolveAscensionSystem>());
            Add(systems.Create<LevelUpItemAscensionSystem>());
            Add(systems.Create<LevelUpWeaponScalingOnAscensionSystem>());
            Add(systems.Create<BreakItemSystem>());
            Add(systems.Create<RefreshItemStatsAndEffectsSystem>());
        }
    }
}
