/*
 * Calls the spawner's SpawnTarget while a collider on the PlayerTrigger layer is inside this
 * trigger: first after StartDelay, then once every Period, with each call rescheduling the next.
 * Leaving the trigger or destroying the object cancels the pending timer.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.Common;
using Common;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.AutoTargetAttacks
{
  public class AutoTargetSpawnZone : MonoBehaviour
  {
    public float StartDelay = 1.5f;
    public AutoTargetSpawner Spawner;
    public FloatValue Period = new FloatValue(5f);
    public BoxCollider2D Zone;
    
    private DelayToken _delayed;

    private void OnTriggerEnter2D(Collider2D collision)
    {
      if (collision.IsOfLayer("PlayerTrigger"))
      {
        // A second enter before exit restarts the delay.
        CancelDelayed();
        _delayed = Delay.For(StartDelay, Spawn);
      }
    }

    private void Spawn()
    {
      Spawner.SpawnTarget();
      // Period is read again on each spawn, and rescheduling here keeps the chain going until it
      // is cancelled.
      _delayed = Delay.For(Period.Value(), Spawn);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
      if (collision.IsOfLayer("PlayerTrigger"))
      {
        CancelDelayed();
      }
    }

    private void CancelDelayed()
    {
      _delayed.SafeDestroy();
      _delayed = null;
    }

    private void OnDestroy()
    {
      CancelDelayed();
    }
  }
}
