/*
 * Entitas feature that registers the field activation system, created through the injected system
 * factory.
 */
using Infrastructure.Injection.Systems;

namespace CodeBase.Gameplay.Bosses.Challenge.ElectricTwins.Systems
{
    public class ElectricTwinsFeature : Feature
    {
        public ElectricTwinsFeature(ISystemFactory systems) =>
            Add(systems.Create<ActivateElectricFieldsAbilitySystem>());
    }
}
