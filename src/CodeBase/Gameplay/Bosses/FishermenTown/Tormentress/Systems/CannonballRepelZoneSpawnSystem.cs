/*
 * On every timer tick, this tops up cannonball repel buff zones to MaxZones from the boss's
 * GhostShipSummonBehaviour, but only while a spawn-watcher entity exists. New zones are
 * instantiated on randomly picked empty zone points, parented to those points and marked as
 * dependants of the boss. The active zone count comes from boss-context entities flagged
 * CannonballRepelBuffZone and BossDependant.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Common.Systems;
using CodeBase.Gameplay.Common;
using CodeBase.View.Components.BossStuff;
using Common.Random;
using Entitas;
using Gameplay.Bosses.Midgets;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.Systems
{
  public class CannonballRepelZoneSpawnSystem : TimerExecuteSystem
  {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _activeZones;
    private readonly IGroup<BossEntity> _zoneWatchers;

    public CannonballRepelZoneSpawnSystem(
      BossContext bossContext,
      GameContext game,
      float executeIntervalInSeconds,
      ITime time) : base(executeIntervalInSeconds, time)
    {
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.TormentressBoss, GameMatcher.Affectable));
      _activeZones = bossContext.GetGroup(BossMatcher.AllOf(BossMatcher.CannonballRepelBuffZone, BossMatcher.BossDependant));
      _zoneWatchers = bossContext.GetGroup(BossMatcher.AllOf(BossMatcher.CannonballRepelBuffZoneSpawnWatcher, BossMatcher.BossDependant));
    }

    protected override void Execute()
    {
      // The body runs once per boss and watcher pair; with no boss or no watcher, nothing spawns.
      foreach (GameEntity boss in _bosses)
        foreach (BossEntity _ in _zoneWatchers)
        {
          GhostShipSummonBehaviour bulletPatternB = boss.GameMonster.GetBehaviour<GhostShipSummonBehaviour>();

          if (_activeZones.count < bulletPatternB.MaxZones)
          {
            // A spot counts as free when it has no child, because each spawned zone is parented
            // under its spot.
            List<Transform> freeZoneSpots = bulletPatternB.ZonePoints.Where(x => x.childCount == 0).ToList();

            // Example: MaxZones 3 with 1 active zone gives 2 new zones this tick.
            int summonCount = bulletPatternB.MaxZones - _activeZones.count;
            RandomPicker<Transform> picker = new RandomPicker<Transform>(freeZoneSpots);

            for (int i = 0; i < summonCount; i++)
            {
              Transform nextZoneSpot = picker.Next();
              bulletPatternB.ZonePrefab
                .Instantiate(nextZoneSpot.position, Quaternion.identity, nextZoneSpot)
                .With(x =>
                {
                  // Sets the boss as the zone's parent, so the zone counts as dependent on that
                  // boss.
                  x.AddComponent<BossDependantGameObject>().With(b => b.Parent = (MinionController)boss.GameMonster);
                });
            }
          }
        }
    }
  }
}
