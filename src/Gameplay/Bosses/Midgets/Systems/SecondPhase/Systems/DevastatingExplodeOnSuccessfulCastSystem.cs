/*
 * Every execution, pairs each midget boss with the successful cast conductor events whose
 * affectable is that boss's. For each match, the boss shouts, all vessel kill counters and their
 * game objects are destroyed, a large explosion that spares the boss is created, and the camera
 * shakes. Destroying the counters also stops the vessel transfusion systems, which only run while
 * a counter exists.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.MainCamera;
using Common.Extensions;
using Entitas;
using Entitas.VisualDebugging.Unity;
using Gameplay.EffectProcessing.Common;
using UnityEngine;
using View.SceneText;

namespace Gameplay.Bosses.Midgets.Systems.SecondPhase.Systems
{
  public class DevastatingExplodeOnSuccessfulCastSystem : IExecuteSystem
  {
    private const string Shouting = "HA-HA! DIE!!!";

    /// <summary>
    /// Capacity 1 because a single kill counter is expected at a time.
    /// </summary>
    private readonly List<BossEntity> _countersBuffer = new List<BossEntity>(1);

    private readonly SceneTextMaker _sceneTextMaker;

    private readonly IGroup<GameEntity> _bosses;
    private readonly CameraController _camera;
    private readonly IGroup<GameEntity> _successfulCasts;
    private readonly IGroup<BossEntity> _killCounters;

    public DevastatingExplodeOnSuccessfulCastSystem(
      GameContext game,
      BossContext midgetBoss,
      CameraController camera,
      SceneTextMaker sceneTextMaker)
    {
      _camera = camera;
      _sceneTextMaker = sceneTextMaker;
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.MidgetBoss, GameMatcher.Affectable, GameMatcher.Material, GameMatcher.WorldPosition));
      _successfulCasts = game.GetGroup(GameMatcher.AllOf(GameMatcher.ConductorEvent, GameMatcher.Succeeded, GameMatcher.Cast,
        GameMatcher.Affectable));

      _killCounters = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.KilledVessels, BossMatcher.BossDependant));
    }

    public void Execute()
    {
      foreach (GameEntity boss in _bosses)
      foreach (GameEntity cast in _successfulCasts)
      {
        // Compares affectable references, so only casts made by this boss count.
        if (cast.Affectable != boss.Affectable)
          continue;

        // The shout appears 0.5 left of and 1 above the boss, in red.
        _sceneTextMaker.Shouting(boss.Transform.position.AddX(-0.5f).AddY(1), Shouting, 2f, Color.red, "-")
          .Done();

        DestroyVesselKillCounters();

        // Centered 3.7 left of and 2.6 below the boss's world position, with a 520 area of effect
        // and an effect value of 600.
        CreateEffectEntity
          .AsEffect(
            Repo.Effects.ImprintFor(EffectTypeId.ExplosionNotAffectingSelf),
            boss.Affectable,
            null,
            true,
            boss.WorldPosition.AddX(-3.7f).AddY(-2.6f))
          .ReplaceAoe(520)
          .ReplaceEffectValue(600);

        _camera.Shake();
      }
    }

    private void DestroyVesselKillCounters()
    {
      // Copied to a buffer because destroying a counter removes it from the group.
      List<BossEntity> counterEntities = _killCounters.GetEntities(_countersBuffer);

      foreach (BossEntity counter in counterEntities)
      {
        // Destroys the counter's game object only if it still exists, then always destroys the
        // entity.
        if (!counter.GameObj.IsDestroyedOrNull())
          counter.GameObj.DestroyGameObject();

        counter.Destroy();
      }
    }
  }
}
