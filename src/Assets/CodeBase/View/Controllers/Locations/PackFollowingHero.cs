/*
 * Acts as a spawn point that starts an enemy pack which follows the hero. When PackSpawn triggers,
 * it creates a retained enemy-pack entity offset from the hero and tied to FollowZone. When the
 * battle ends, it records whether the pack was cleared and destroys the entity. It registers with
 * the location so that resurrection can reactivate the follow zone.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.Entitas;
using Gameplay.Components;
using Infrastructure.Progress;
using Infrastructure.Synchronization.MP;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Locations
{
  public class PackFollowingHero : SpawnPoint
  {
    private Battle _battle;
    private LocationContainer _dungeon;
    
    public GameEntity Entity;
    public PackSpawn PackSpawn;
    public FollowZone FollowZone;
    public ReachTrigger ReachTrigger;

    protected override void OnStart()
    {
      base.OnStart();

      _battle = Game.Battle;
      // The entity is created only when PackSpawn triggers, so Entity stays null until then.
      PackSpawn.Triggered += CreateEntity;
      _dungeon = Game.Location;
      _dungeon.RegisterSpawnPoint(this);
    }

    protected override void OnDestroying()
    {
      base.OnDestroying();
      _dungeon.UnregisterSpawnPoint(this);
    }

    private void CreateEntity()
    {
      Entity = Assets.Entitas.CreateEntity.Empty()
          .AddOffset(transform.position - Game.Hero.WorldPosition)
          .AddFollowingZone(FollowZone)
          .With(x => x.isEnemyPack = true);

      // The entity is retained with this object as owner and released under the same owner in both
      // cleanup paths.
      Entity.Retain(this);

      _battle.BattleEnded += FinalizeOnBattleEnd;
      PackSpawn.StopZone.DeactivateGameObject();
    }
    private void FinalizeOnBattleEnd()
    {
      // Cleared is copied from PackSpawn so that LocationContainer skips this point on later
      // respawns.
      Cleared = PackSpawn.Cleared;

      // Unsubscribing here means each created entity finalizes once only.
      _battle.BattleEnded -= FinalizeOnBattleEnd;

      Entity.SafeRelease(this);
      Entity.SafeDestroy();
      Entity = null;
    }
    public override void CleanUp()
    {
      base.CleanUp();

      Entity.SafeRelease(this);
      Entity.SafeDestroy();
      Entity = null;
    }
    public override void Respawn()
    {
      // Respawn reactivates only the follow zone. The entity is recreated when PackSpawn triggers
      // again.
      FollowZone.ActivateGameObject();
    }
  }
}
