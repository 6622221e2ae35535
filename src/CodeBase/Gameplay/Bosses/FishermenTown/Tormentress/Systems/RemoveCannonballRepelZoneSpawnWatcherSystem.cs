/*
 * When the GhostShip flag is removed from any boss entity, this destroys every cannonball repel
 * zone spawn watcher, which stops the timed zone top-up.
 */
using Entitas;
using System.Collections.Generic;

namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.Systems
{
  public class RemoveCannonballRepelZoneSpawnWatcherSystem : ReactiveSystem<BossEntity>
  {
    private readonly IGroup<BossEntity> _zoneWatchers;
    /// <summary>
    /// Reused buffer that snapshots the group, so entities can be destroyed while the loop
    /// iterates.
    /// </summary>
    private readonly List<BossEntity> _watcherBuffer = new List<BossEntity>(1);

    public RemoveCannonballRepelZoneSpawnWatcherSystem(BossContext bossContext) : base(bossContext) =>
      _zoneWatchers = bossContext.GetGroup(BossMatcher.AllOf(BossMatcher.CannonballRepelBuffZoneSpawnWatcher, BossMatcher.BossDependant));

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher.GhostShip.Removed());

    /// <summary>
    /// Checks again that the flag is still absent when the batch runs.
    /// </summary>
    protected override bool Filter(BossEntity entity) =>
      !(entity.isGhostShip);

    protected override void Execute(List<BossEntity> entities)
    {
      foreach (BossEntity ghostShip in _zoneWatchers.GetEntities(_watcherBuffer))
        ghostShip.Destroy();
    }
  }
}
