/*
 * Reacts to each PlacedLastHit marker by playing the sacrifice FX near the kill spot with a camera
 * shake. When the FX callback runs, it drops a blood pool prefab under the boss. Markers are
 * destroyed in cleanup, so each one triggers once per boss and setup pairing.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Components;
using Assets.Entitas;
using Entitas;
using UnityEngine;

namespace Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.LastHit
{
  public class SpawnBloodPoolOnBossLastHitSystem : IExecuteSystem
  {
    private readonly IGroup<GameEntity> _lastHits;
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _setups;

    public SpawnBloodPoolOnBossLastHitSystem(GameContext game, BossContext midgetBoss)
    {
      _lastHits = game.GetGroup(GameMatcher.AllOf(GameMatcher.PlacedLastHit, GameMatcher.WorldPosition));
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.MidgetBoss, GameMatcher.Affectable));
      _setups = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.MidgetBossSetup, BossMatcher.BossDependant));
    }

    public void Execute()
    {
      foreach (GameEntity attack in _lastHits)
      foreach (GameEntity boss in _bosses)
      foreach (BossEntity setup in _setups)
      {
        // The FX is offset from the marker, for example (2, -1, 0) becomes (1.82, -0.32, 0).
        InstantiateBloodPool(setup.MidgetBossSetup,
          attack.WorldPosition.AddX(-0.18f).AddY(0.68f), boss.Transform);
      }
    }

    private static void InstantiateBloodPool(Behaviours.MidgetBossSetup setup, Vector3 worldPosition, Transform bossTransform)
    {
      Injected.Instantiate(setup.SacrificeFxPref, worldPosition, Quaternion.identity).Play(() =>
      {
        // The y is replaced by the setup's PoolPosition height, so pools land on one level
        // wherever the summon died.
        DropBubblePool(worldPosition.Y(setup.PoolPosition.position.y), setup.BloodPoolPref, bossTransform);
      });
      CreateEntity.AsCameraShake();
    }

    private static void DropBubblePool(Vector3 worldPos, GameObject prefab,
      Transform bossTransform) =>
      Injected.Instantiate(prefab, bossTransform).transform.position = worldPos;
  }
}
