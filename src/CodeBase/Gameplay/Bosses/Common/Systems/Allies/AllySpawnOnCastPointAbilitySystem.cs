/*
 * Each frame, pairs every ally that has reported a cast point with every active, ready spawn
 * ability at its position that lacks WithoutCastPoint. For each pair it clears both flags and
 * spawns the ability prefab at each point that BossSpawnTools.SelectPoints returns. Each spawned
 * object is tied to the ally as its boss, receives the ability's custom node data and lifetime,
 * and takes the ally as its effect producer.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems.Allies
{
  /// <summary>
  /// Ally form of SpawnOnCastPointAbilitySystem: spawns the ability prefab at the selected points
  /// once the ally at the ability's AllyPosition reports its cast point.
  /// </summary>
  public class AllySpawnOnCastPointAbilitySystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _allies;
    private readonly IGroup<BossEntity> _abilities;
    private readonly List<GameEntity> _allyBuffer;

    public AllySpawnOnCastPointAbilitySystem(GameContext game, BossContext boss) : base(2)
    {
      _allies = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.AllyPosition, GameMatcher.PerformedCastPoint, GameMatcher.WorldPosition));
      _abilities = boss.GetGroup(BossMatcher.AllOf(
          BossMatcher.AllySpawnAbility, BossMatcher.AllyPosition, BossMatcher.ActiveAbility, BossMatcher.SpawnPoints,
          BossMatcher.SelectedSpawnPoints, BossMatcher.Ready, BossMatcher.SpawnPrefab)
        .NoneOf(BossMatcher.WithoutCastPoint));
      _allyBuffer = new List<GameEntity>(2);
    }

    public override void Execute()
    {
      // The ally list is copied because clearing PerformedCastPoint removes the ally from _allies
      // inside the loop.
      foreach (GameEntity ally in _allies.GetEntities(_allyBuffer))
      {
        foreach (BossEntity ability in _abilities.GetEntities(Buffer))
        {
          if (ally.AllyPosition != ability.AllyPosition)
            continue;

          ability.isReady = false;
          // This consumes the cast point, so the ally must report a new one before this kind of
          // ability spawns for it again.
          ally.isPerformedCastPoint = false;
          foreach (SpawnPointId pointId in BossSpawnTools.SelectPoints(ability))
          {
            // The spawn point is found by matching its Id within the ability's own SpawnPoints
            // list.
            SpawnPoint sp = ability.SpawnPoints.Find(x => x.Id == pointId);
            var spawned = BossSpawnTools.SpawnPrefab(sp, ability.SpawnPrefab, sp.Turned);
            BossSpawnTools.MarkAsBossDependant(spawned, ally);
            BossSpawnTools.PassCustomNodeData(spawned, ability);
            BossSpawnTools.CustomizeLifeTime(spawned, ability, ability.hasLifeTime);
            BossSpawnTools.SetBossAsEffectProducer(spawned, ally);
          }
        }
      }
    }
  }
}
