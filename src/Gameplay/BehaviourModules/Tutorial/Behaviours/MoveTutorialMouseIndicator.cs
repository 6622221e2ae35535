/*
 * Once the tip on the same object has been enabled for MoveMouseDelay seconds (12 by default),
 * slides its mouse indicator to MouseHighLighted over MoveMouseTime. Disabling drops the pending
 * delay and cancels any movement.
 */
using Assets.CodeBase.View.Controllers;
using Zenject;
using UnityEngine;
using CodeBase.Common;
using Common;

namespace Gameplay.BehaviourModules.Tutorial.Behaviours {
  [RequireComponent(typeof(TutorialTip))]
  public class MoveTutorialMouseIndicator : ControllerBase {
    public Transform MouseHighLighted;
    public float MoveMouseDelay = 12f;
    public float MoveMouseTime = 0.6f;
    
    private DelayToken _delayed;
    private TutorialTip _tutorialTip;

    protected override void OnEnabled() {
      base.OnEnabled();
      _tutorialTip = GetComponent<TutorialTip>();

      _delayed = Delay.For(MoveMouseDelay, OnDelayExpired);
    }

    private void OnDelayExpired() {
      // Cleared once fired, so the token is not kept after it has run.
      _delayed = null;
      _tutorialTip.MouseIndicator.Move(MouseHighLighted.position, MoveMouseTime);
    }

    protected override void OnDisabled() {
      base.OnDisabled();
      _delayed.SafeDestroy();
      _tutorialTip.MouseIndicator.Cancel();
    }
  }
}
