/*
 * Drops a fireball near each hero whenever a boss-context entity gains ProjectileReadyToFall;
 * those entities come from the bubble-trigger handler in SetupMidgetBossFirstPhase. The fireball
 * prefab comes from the MidgetBossSetup entity. The fireball falls straight down, and on collision
 * it creates an explosion effect owned by the midget boss and shakes the camera. Each trigger
 * entity is destroyed after its fireball is launched.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.MainCamera;
using Entitas;
using Gameplay.EffectProcessing.Common;
using Gameplay.Projectiles.Views;
using UnityEngine;
using static Assets.CodeBase.Infrastructure.Injected;

namespace Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.Sacrifice
{
  public class BringDownFireballOnBubbleHitTriggerSystem : ReactiveSystem<BossEntity>
  {
    private readonly CameraController _camera;
    private readonly IGroup<BossEntity> _setups;
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<GameEntity> _heroes;

    public BringDownFireballOnBubbleHitTriggerSystem(GameContext game, BossContext midgetBoss, CameraController camera)
      : base(midgetBoss)
    {
      _camera = camera;
      // Holds the entity that carries the instantiated MidgetBossSetup, which supplies the
      // fireball prefab.
      _setups = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.MidgetBossSetup, BossMatcher.BossDependant));
      _heroes = game.GetGroup(GameMatcher.AllOf(GameMatcher.Hero, GameMatcher.WorldPosition));
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.MidgetBoss, GameMatcher.Affectable));
    }

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher.ProjectileReadyToFall.Added());

    protected override bool Filter(BossEntity trigger) =>
      trigger.isProjectileReadyToFall;

    protected override void Execute(List<BossEntity> triggers)
    {
      foreach (var trigger in triggers)
      foreach (var setup in _setups)
      foreach (var boss in _bosses)
      foreach (var hero in _heroes)
      {
        // Keeps the trigger's height and depth but moves x to the hero's x plus a random offset
        // from -0.5 to 4. For example, a hero at x = 2 gets a spawn x between 1.5 and 6.
        var spawnOn = trigger.WorldPosition.X(hero.WorldPosition.x + Random.Range(-0.5f, 4));
        // Read outside the lambda, so the collision callback explodes on behalf of this boss's
        // affectable even if it fires later.
        var bossAffectable = boss.Affectable;

        // The fireball travels from its spawn point to 10 units below it. A block against it costs
        // 15 stamina.
        Instantiate(setup.MidgetBossSetup.FireballPref, spawnOn, Quaternion.identity)
          .With(x => x.StaminaDamageOnBlock = 15)
          .LaunchLinearly(
            spawnOn,
            spawnOn.AddY(-10),
            15f,
            0f,
            (pos, col) => Explode(pos, bossAffectable)
          );

        // Sits inside the innermost loop, so if no setup, boss or hero exists, the trigger is not
        // destroyed and nothing falls.
        trigger.Destroy();
      }
    }

    private void Explode(Vector3 worldPosition, IAffectable boss)
    {
      // The effect needs an owner, so the explosion is skipped when no boss affectable was
      // captured.
      if (boss == null)
        return;

      // Builds the explosion from the shared effect imprint, with a 120 area of effect and an
      // effect value of 25. The imprint's FX prefab path is removed.
      CreateEffectEntity
        .AsEffect(
          Repo.Effects.ImprintFor(EffectTypeId.Explosion),
          boss,
          null,
          true,
          worldPosition)
        .ReplaceAoe(120)
        .RemoveFxPrefabPath()
        .ReplaceEffectValue(25);

      _camera.Shake();
    }
  }
}
