/*
 * One tutorial step in which the player must break a gate object. Awake makes the object
 * unkillable. Enter shows the tip, makes the object killable, listens for its kill and, after
 * MoveMouseDelay, moves the mouse indicator to MouseHighLighted. When the object is killed, the
 * pending delay is dropped, MovementBlock is deactivated and the tip fades out, calling
 * PartFinished when the fade ends.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.View.Controllers;
using CodeBase.Common;
using Common;
using Gameplay.BehaviourModules.Objects;
using System;
using UnityEngine;

namespace Gameplay.BehaviourModules.Tutorial.Behaviours {
  public class TutorialDestroyGatePart : ControllerBase {
    public HittableObject ObjectToCrash;
    public MovementBlock MovementBlock;
    public Transform MouseHighLighted;
    public TutorialTip TutorialTip;
    public float MoveMouseDelay = 5f;
    public float MoveMouseTime = 1f;
    public float TipFadeTime = 0.5f;

    public Action PartFinished;
    
    private DelayToken _delayed;

    protected override void OnAwake() {
      base.OnAwake();
      ObjectKillable(ObjectToCrash, false);
    }

    public virtual void Enter() {
      _delayed = Delay.For(MoveMouseDelay, OnDelayExpired);
      TutorialTip.Show(TipFadeTime);
      ObjectKillable(ObjectToCrash, true);
      ObjectToCrash.Parent.MonsterKilled += OnObjectCrashed;
    }

    private void OnDelayExpired() {
      _delayed = null;
      TutorialTip.MouseIndicator.Move(MouseHighLighted.position, MoveMouseTime);
    }

    private void OnObjectCrashed(MonsterKilledArgs args) {
      Exit();
    }

    private void Exit() {
      _delayed.SafeDestroy();
      MovementBlock.gameObject.SetActive(false);
      TutorialTip.Hide(TipFadeTime, PartFinished);
    }

    protected override void OnDestroying() {
      base.OnDestroying();
      TutorialTip.MouseIndicator.Cancel();
    }

    private void ObjectKillable(HittableObject hittableObject, bool killable) {
      // Killability toggles both the parent component and its hit detector object together.
      hittableObject.Parent.enabled = killable;
      hittableObject.Parent.HitDetector.gameObject.SetActive(killable);
    }
  }
}
