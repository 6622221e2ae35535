/*
 * Starts a stage dialog one second after the parent of this object's HittableObject raises
 * MonsterKilled. It subscribes in OnStart and unsubscribes in OnDestroying.
 */
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Common;
using UnityEngine;

namespace View.Controllers.StageDialogs.Triggers
{
  [RequireComponent(typeof(HittableObject))]
  public class OnDestroyDialogTrigger : ControllerBase
  {
    public StageDialogController DialogController;

    private HittableObject _hittableObject;

    protected override void OnStart()
    {
      base.OnStart();
      _hittableObject = GetComponent<HittableObject>();

      _hittableObject.Parent.MonsterKilled += MonsterDestroyed;
    }

    private void MonsterDestroyed(MonsterKilledArgs args)
    {
      // Every MonsterKilled event schedules its own Play call after one second.
      Delay.For(1f, () => { DialogController.Play(); });
    }

    protected override void OnDestroying()
    {
      base.OnDestroying();
      _hittableObject.Parent.MonsterKilled -= MonsterDestroyed;
    }
  }
}
