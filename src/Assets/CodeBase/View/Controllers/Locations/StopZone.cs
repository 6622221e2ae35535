/*
 * Halts the hero at the start of an encounter. When the player trigger enters, the zone locks hero
 * movement, disables its own trigger, sets Stopped and becomes the enemy pack's active stop zone.
 * PackSpawn waits on Stopped, Reset re-arms the trigger, and ReleaseMovement clears the lock.
 */
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.View.Controllers.Hero;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Locations
{
  public class StopZone : ControllerBase
  {
    public bool Stopped;
    public BoxCollider2D TriggerZone;
    private EnemyPackController _enemyPack;
    private HeroController _hero;

    [Inject]
    public void Construct(EnemyPackController enemyPack, HeroController hero)
    {
      _hero = hero;
      _enemyPack = enemyPack;
    }

    public void ReleaseMovement()
    {
      Stopped = false;
      _enemyPack.ActiveStopZone = null;
      _hero.MovementLockedByStopZone = false;
    }

    public void Reset() =>
      TriggerZone.enabled = true;

    public override void Update()
    {
      base.Update();
      // Only the active zone writes the lock, so other zones with a stale Stopped value cannot
      // override it.
      if (_enemyPack.ActiveStopZone == this)
        _hero.MovementLockedByStopZone = Stopped;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
      if (collision.IsOfLayer(Layers.PlayerTrigger))
        ActivateZone();
    }

    public void ActivateZone()
    {
      _hero.MovementLockedByStopZone = true;
      TriggerZone.enabled = false;
      Stopped = true;
      _enemyPack.ActiveStopZone = this;
    }

    public override string ToString()
    {
      return "StopZone " + gameObject.name;
    }
  }
}
