/*
 * Polled every frame. When a boss has performed its cast point, each ready spawn ability not
 * marked WithoutCastPoint instantiates its prefab at each chosen spawn point. BossSpawnTools
 * handles placement, boss dependence, custom data, lifetime and the effect producer. Ready and the
 * boss's cast point flag are then cleared, so one cast point drives one round of spawning.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.Bosses;
using CodeBase.Gameplay.Common;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems
{
  public class SpawnOnCastPointAbilitySystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _abilities;
    private readonly List<GameEntity> _bossBuffer;

    public SpawnOnCastPointAbilitySystem(GameContext game, BossContext boss) : base(2)
    {
      _bosses = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.Boss, GameMatcher.PerformedCastPoint, GameMatcher.WorldPosition));
      _abilities = boss.GetGroup(BossMatcher.AllOf(
          BossMatcher.SpawnAbility, BossMatcher.ActiveAbility, BossMatcher.SpawnPoints,
          BossMatcher.SelectedSpawnPoints, BossMatcher.Ready, BossMatcher.SpawnPrefab)
        .NoneOf(BossMatcher.WithoutCastPoint));
      _bossBuffer = new List<GameEntity>(2);
    }

    public override void Execute()
    {
      foreach (GameEntity boss in _bosses.GetEntities(_bossBuffer))
      {
        // Abilities are fetched for each boss, after the previous boss has cleared Ready. With two
        // bosses casting in one frame, only the first one spawns.
        foreach (BossEntity ability in _abilities.GetEntities(Buffer))
        {
          ability.isReady = false;
          boss.isPerformedCastPoint = false;
          foreach (SpawnPointId pointId in BossSpawnTools.SelectPoints(ability))
          {
            // Each selected id is looked up in the ability's spawn points to get the position and
            // the Turned facing used for the instance.
            SpawnPoint sp = ability.SpawnPoints.Find(x => x.Id == pointId);
            var spawned = BossSpawnTools.SpawnPrefab(sp, ability.SpawnPrefab, sp.Turned);
            BossSpawnTools.MarkAsBossDependant(spawned, boss);
            BossSpawnTools.PassCustomNodeData(spawned, ability);
            BossSpawnTools.CustomizeLifeTime(spawned, ability, ability.hasLifeTime);
            BossSpawnTools.SetBossAsEffectProducer(spawned, boss);
          }
        }
      }
    }
  }
}
