/*
 * Brings the hero back when a PlayerRespawnRequest entity appears. For each request it resets the
 * player's dead state and stats, moves the hero to a respawn point in the location when one is
 * set, resets camera, color and conductor, enters PlayingState, then destroys the request entity.
 * The respawn also briefly turns off the hero's hit detector and trigger, and schedules a gold
 * fee.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.MainCamera;
using CodeBase.View.Controllers.Hero;
using CodeBase.View.Controllers.Hero.Death;
using Common;
using Entitas;
using Infrastructure.States.GameplayStates;
using UnityEngine;
using View.Controllers.Items;
using Object = UnityEngine.Object;

namespace Gameplay.ViewInfrastructure.HeroDeath
{
  public class RespawnPlayerSystem : ReactiveSystem<GameEntity>
  {
    private readonly CameraController _camera;
    private readonly HeroController _hero;
    private readonly LocationContainer _dungeon;
    private readonly GameplayStateMachine _stateMachine;

    public RespawnPlayerSystem(GameContext game, GameplayStateMachine stateMachine, CameraController camera, HeroController hero, LocationContainer dungeon) : base(game)
    {
        _stateMachine = stateMachine;
        _camera = camera;
        _hero = hero;
        _dungeon = dungeon;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.PlayerRespawnRequest.Added());

    protected override bool Filter(GameEntity entity) =>
      entity.isPlayerRespawnRequest;

    protected override void Execute(List<GameEntity> respawnRequestsList)
    {
      foreach (GameEntity respawnRequest in respawnRequestsList)
      {
        RefreshPlayer();

        RespawnInDungeon();

        _camera.ResetTargets(false);
        _hero.ResetToDefaultColor();
        _hero.Conductor.gameObject.SetActive(true);
        _stateMachine.Enter<PlayingState>();
        
        respawnRequest.Destroy();
      }
    }

    private void RespawnInDungeon()
    {
      // With no location set the hero is not moved, the UI camera is not re-enabled here and no
      // fee is taken.
      if(_dungeon == null)
        return;
      
      Vector3 respawnPoint = RespawnPoint();
      _hero.WorldPositionXY = respawnPoint;

      ReactivateHeroHitboxAndTrigger();

      _camera.WarpToHero();
      _camera.EnableUiCamera();
      _dungeon.PlayerResurrected();

      DeathFine();
    }

    /// <summary>
    /// A saved respawn point id wins if the location finds it; with no id, or an id it cannot find,
    /// the point nearest the hero's current position is used, which is still the death position
    /// because this runs before the move.
    /// </summary>
    private Vector3 RespawnPoint()
    {
      if (string.IsNullOrEmpty(Player.Get.GameData.World.LastRespawnPointId))
        return _dungeon.NearestRespawnPoint(_hero.WorldPosition);

      Vector3? res = _dungeon.FindRespawnPoint(Player.Get.GameData.World.LastRespawnPointId);
      return res.HasValue ? res.Value : _dungeon.NearestRespawnPoint(_hero.WorldPosition);
    }

    private void ReactivateHeroHitboxAndTrigger()
    {
      _hero.HitDetector.DeactivateGameObject();
      _hero.HeroTrigger.SetActive(false);
      
      // The hit detector and trigger stay off for Delay.For(1) after the move, then come back on.
      Delay.For(1, () =>
      {
        _hero.HitDetector.ActivateGameObject();
        _hero.HeroTrigger.SetActive(true);
      });
    }

    private void RefreshPlayer()
    {
        Player player = Player.Get;
        // Clearing the Killed flag removes the component, so the next death adds it again and the
        // Killed collectors fire.
        _hero.HeroEntity.isKilled = false;
        player.IsDead = false;
        player.Stats.RefreshReplenish();
        player.Stats.Refresh();
        player.State.Reset();
    }

    private void DeathFine()
    {
      Inventory inventory = Player.Get.Inventory;
      // The fee is 10% of current gold rounded up, e.g. 95 gold gives 9.5, so 10; it is fixed now
      // and taken after a 1.3 delay.
      int reviveFee = (int)Math.Ceiling(inventory.Gold * 0.1);
      Delay.For(1.3f, () =>
      {
        inventory.RemoveGold(reviveFee);
      });
    }
  }
}
