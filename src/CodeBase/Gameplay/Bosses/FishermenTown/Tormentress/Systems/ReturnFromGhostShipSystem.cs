/*
 * Brings the hero back from the ghost ship once a GhostShipDestroyed report appears. For each
 * report and ghost ship ability entity, it destroys the report and waits the ability's
 * DelayDuration. It then locks hero movement and spawns teleport effects at the hero and at the
 * fight position. About 0.2 seconds later it moves and turns the hero, makes the camera follow,
 * unpauses the ability picker, clears the ability's active flag and plays the boss's appear
 * animation.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.View.PlayerInput.Commands;
using CodeBase.Common.Extensions;
using CodeBase.View.Controllers.Hero;
using Common;
using Entitas;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Components;
using Infrastructure.Injection;
using System.Collections.Generic;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.Systems
{
  public class ReturnFromGhostShipSystem : ReactiveSystem<BossEntity>
  {
    /// <summary>
    /// Ability animation index the boss plays when it reappears.
    /// </summary>
    private const int AppearAbilityIndex = 6;

    private readonly GameContext _game;
    private readonly IBossAbilityPicker _abilityPicker;
    private readonly IGroup<BossEntity> _abilities;
    private readonly LazyResolve<HeroController> _hero;

    private LazyResolve<CameraController> _cameras;

    public ReturnFromGhostShipSystem(
      BossContext boss,
      GameContext game,
      IBossAbilityPicker abilityPicker,
      LazyResolve<CameraController> cameras,
      LazyResolve<HeroController> hero)
      : base(boss)
    {
      _cameras = cameras;
      _hero = hero;
      _abilityPicker = abilityPicker;
      _game = game;
      _abilities = boss.GetGroup(BossMatcher.AllOf(
        BossMatcher.GhostShipAbility, BossMatcher.HeroFightPosition, BossMatcher.DelayDuration, BossMatcher.SpawnPrefab));
    }

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher.GhostShipDestroyed.Added());

    protected override bool Filter(BossEntity entity) =>
      entity.isGhostShipDestroyed;

    protected override void Execute(List<BossEntity> shipDestroyedReports)
    {
      foreach (BossEntity _ in shipDestroyedReports)
        foreach (BossEntity ability in _abilities)
        {
          // The report is destroyed inside the inner loop, once for each matching ability entity.
          _.Destroy();

          // Values are copied now; the delayed callbacks check that the ability and boss are still
          // enabled before touching them.
          GameEntity boss = _game.tormentressBossEntity;
          GameObject teleportFx = ability.SpawnPrefab;
          Vector3 heroFightPosition = ability.HeroFightPosition;

          Delay.For(ability.DelayDuration, out GameEntity delayEntity)
            .Done(() =>
            {
              LockMovementAndSpawnFxs(teleportFx, heroFightPosition);
              
              Delay.For(0.2f).Done(() =>
              {
                _hero.Value.WorldPositionXY = heroFightPosition;
                _hero.Value.TurnForward();
                _cameras.Value.WindowFollowPlayer(MoveDirection.Forward);
                _abilityPicker.Unpause();
                if (ability.IsSafeEnabled())
                  ability.isActiveAbility = false;
                if (boss.IsSafeEnabled())
                  boss.Conductor.PlayAbility(AppearAbilityIndex);
              });
            });
          // Flags the delay entity as boss dependant, like the other entities the boss owns.
          delayEntity.isBossDependant = true;
        }
    }

    /// <summary>
    /// Spawns one teleport effect at the hero's current feet and one at the destination.
    /// </summary>
    private void LockMovementAndSpawnFxs(GameObject teleportFx, Vector3 heroFightPosition)
    {
      _hero.Value.MovementLockedByStopZone = true;
      teleportFx.Instantiate(_hero.Value.Bottom, Quaternion.identity);
      teleportFx.Instantiate(heroFightPosition, Quaternion.identity);
    }
  }
}
