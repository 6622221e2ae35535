/*
 * Starts the first tutorial run the first time a collider on the PlayerTrigger layer enters this
 * trigger. The pots part runs first, and its PartFinished chains straight into the gates part's
 * Enter.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using Gameplay.BehaviourModules.Objects;
using UnityEngine;

namespace Gameplay.BehaviourModules.Tutorial.Behaviours {
  public class TutorialRunnerPart1 : ControllerBase {
    public TutorialDestroyObjectPart PartWithPots;
    public TutorialDestroyGatePart PartWithGates;
    private bool _tutorialRunning;

    protected override void OnAwake() {
      base.OnAwake();
      PartWithPots.PartFinished += PartWithGates.Enter;
    }

    public void OnTriggerEnter2D(Collider2D collision) {
      if (collision.IsOfLayer("PlayerTrigger"))
        OnPlayerEnters();
    }

    private void OnPlayerEnters() {
      if (_tutorialRunning) {
        return;
      }
      _tutorialRunning = true;
      PartWithPots.Enter();
    }
  }
}
