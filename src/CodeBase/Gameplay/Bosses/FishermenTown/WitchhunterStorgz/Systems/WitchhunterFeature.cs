/*
 * Groups the witchhunter's systems, adding UltimateSwordAbilitySystem created through the injected
 * system factory.
 */
using Infrastructure.Injection.Systems;

namespace CodeBase.Gameplay.Bosses.FishermenTown.WitchhunterStorgz.Systems
{
    public class WitchhunterFeature : Feature
    {
        public WitchhunterFeature(ISystemFactory systems)
        {
            Add(systems.Create<UltimateSwordAbilitySystem>());
        }
    }
}
