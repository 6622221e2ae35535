/*
 * After MoveMouseDelay seconds, keeps the tutorial mouse indicator tweening toward the hit
 * impact's position while the impact's parent is in its attack state. Disabling drops the pending
 * delay and stops the tween.
 */
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using Zenject;
using UnityEngine;
using CodeBase.Common;
using Common;

namespace Gameplay.BehaviourModules.Tutorial.Behaviours {
  public class IndicatorFollowHitImpact : ControllerBase {
    public HitImpact Impact;
    public TutorialMouseIndicator Indicator;
    public float IndicatorMoveTime = 0.2f;
    public float MoveMouseDelay = 0.6f;

    private Vector3 _prevPosition;
    private bool _following;
    private DelayToken _delayed;

    protected override void OnEnabled() {
      base.OnEnabled();
      _delayed = Delay.For(MoveMouseDelay, OnDelayExpired);
    }

    private void OnDelayExpired() {
      _following = true;
    }

    public override void Update() {
      if (!_following) {
        return;
      }

      if (!Impact.Parent.Conductor.IsInAttackState()) {
        return;
      }

      // Retargets only when the impact has moved since the last retarget. _prevPosition starts at
      // the zero vector, so the first attack frame moves the indicator unless the impact sits at
      // the origin.
      if (Impact.transform.position != _prevPosition) {
        Indicator.Cancel();
        Indicator.Move(Impact.transform.position, IndicatorMoveTime);
        _prevPosition = Impact.transform.position;
      }
    }

    protected override void OnDisabled() {
      base.OnDisabled();
      _delayed.SafeDestroy();
      Indicator.Cancel();
    }
  }

}
