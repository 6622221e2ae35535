/*
 * Polled every frame. Spawn abilities flagged WithoutCastPoint fire as soon as they are active and
 * ready, without waiting for a boss cast point. For each boss with a monster, every selected spawn
 * point gets an instance of the prefab. The instance is tied to that boss, given the custom data,
 * given the ability's lifetime if it has one, and set to use the boss as its effect producer.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.Common;
using CodeBase.Gameplay.Bosses;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems
{
  public class SpawnWithoutCastPointAbilitySystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _abilities;
    private readonly List<GameEntity> _bossBuffer;

    public SpawnWithoutCastPointAbilitySystem(GameContext game, BossContext boss) : base(2)
    {
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.Boss, GameMatcher.GameMonster));
      _abilities = boss.GetGroup(BossMatcher.AllOf(
        BossMatcher.SpawnAbility, BossMatcher.WithoutCastPoint, BossMatcher.ActiveAbility, BossMatcher.SpawnPoints,
        BossMatcher.SelectedSpawnPoints, BossMatcher.Ready, BossMatcher.SpawnPrefab));
      _bossBuffer = new List<GameEntity>(2);
    }

    public override void Execute()
    {
      List<BossEntity> abilities = _abilities.GetEntities(Buffer);
      foreach (GameEntity boss in _bosses.GetEntities(_bossBuffer))
      {
        foreach (BossEntity ability in abilities)
        {
          // With several bosses, each one spawns for this ability, because the abilities are read
          // once, before the first boss clears Ready.
          ability.isReady = false;

          // SelectPoints is called for each boss, so with random settings each boss gets its own
          // random count and its own points.
          foreach (SpawnPointId pointId in BossSpawnTools.SelectPoints(ability))
          {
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
