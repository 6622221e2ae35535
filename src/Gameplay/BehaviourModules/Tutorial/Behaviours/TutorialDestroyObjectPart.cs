/*
 * Tutorial step in which the player must break every object in ObjectToCrash, with the list
 * serving as the queue of remaining targets. Start makes all of them unkillable; Enter shows the
 * tip, makes them killable and hooks each kill. After MoveMouseDelay, the mouse indicator moves to
 * the first remaining object plus MouseHighlightOffset, and it moves on when that object is
 * broken. When the list empties, MovementBlock is deactivated and the tip fades, then PartFinished
 * runs.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.View.Controllers;
using CodeBase.Common;
using Common;
using Gameplay.BehaviourModules.Objects;
using UnityEngine;

namespace Gameplay.BehaviourModules.Tutorial.Behaviours {
  public class TutorialDestroyObjectPart : ControllerBase {
    public List<HittableObject> ObjectToCrash = new List<HittableObject>();
    public MovementBlock MovementBlock;
    public float MoveMouseDelay = 5f;
    public float MoveMouseTime = 1f;
    public float TipFadeTime = 0.5f;
    public TutorialTip TutorialTip;

    public Vector3 MouseHighlightOffset = Vector3.zero;
    
    public Action PartFinished;
    
    private DelayToken _delayed;

    protected override void OnStart() {
      base.OnStart();
      foreach (HittableObject hittableObject in ObjectToCrash) {
        ObjectKillable(hittableObject, false);
      }
    }

    public virtual void Enter() {
      _delayed = Delay.For(MoveMouseDelay, OnDelayExpired);
      TutorialTip.Show(TipFadeTime);
      foreach (HittableObject hittableObject in ObjectToCrash) {
        HittableObject currentObject = hittableObject;
        ObjectKillable(currentObject, true);
        // The lambda captures the object, so the shared handler knows which one was killed.
        hittableObject.Parent.MonsterKilled += (MonsterKilledArgs _) => OnObjectCrashed(currentObject);
      }
    }


    private void OnDelayExpired() {
      _delayed = null;
      TutorialTip.MouseIndicator.Move(ObjectToCrash[0].transform.position + MouseHighlightOffset, MoveMouseTime);
    }

    private void OnObjectCrashed(HittableObject hittableObject) {
      int crashedObjectIndex =
        ObjectToCrash.FindIndex(x => x == hittableObject);
      ObjectToCrash.RemoveAt(crashedObjectIndex);
      // After Enter, _delayed is null only once the delay has fired, so the indicator follows the
      // head of the list. With [A, B, C], breaking A moves it to B, while breaking B first leaves
      // it on A.
      if (_delayed == null && crashedObjectIndex == 0 && ObjectToCrash.Count > 0) {
        TutorialTip.MouseIndicator.Move(ObjectToCrash[0].transform.position + MouseHighlightOffset, MoveMouseTime);
      }
      if (ObjectToCrash.Count == 0) {
        Exit();
      }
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
      hittableObject.Parent.enabled = killable;
      hittableObject.Parent.HitDetector.gameObject.SetActive(killable);
    }
  }
}
