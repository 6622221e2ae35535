/*
 * Registers the Tormentress boss systems in order. The repel zone spawner gets 10f, matching its
 * float execute interval parameter in seconds.
 */
using CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.Systems;
using Entitas;
using Infrastructure.Injection.Systems;

namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress
{
  public class TormentressFeature : Feature
  {
    public TormentressFeature(ISystemFactory systems)
    {
      Add(systems.Create<ShrapnelShotAbilitySystem>());
      Add(systems.Create<GhostShipAbilitySystem>());
      Add(systems.Create<ReturnFromGhostShipSystem>());
      Add(systems.Create<CannonballRepelZoneSpawnSystem>(10f));
      Add(systems.Create<RemoveCannonballRepelZoneSpawnWatcherSystem>());
    }
  }
}
