/*
 * Tweens a tutorial mouse pointer to world positions, switching its canvas to world space first.
 */
using Assets.CodeBase.View.Controllers;
using Zenject;
using UnityEngine;

namespace Gameplay.BehaviourModules.Tutorial.Behaviours {
  public class TutorialMouseIndicator : ControllerBase {
    public Transform Indicator;
    
    [SerializeField] private Canvas _canvas;

    private LTDescr _movement;

    protected override void OnAwake() {
      base.OnAwake();
      if (!_canvas) {
        _canvas = GetComponent<Canvas>();
      }
    }

    public void Move(Vector3 position, float time) {
      SwitchToWorldSpace();
      _movement = LeanTween.move(gameObject, position, time);
    }

    private void SwitchToWorldSpace() {
      if (_canvas.renderMode == RenderMode.WorldSpace) {
        return;
      }
      // The child's world position is read before the switch and moved onto the root, with the
      // child's offset zeroed. The pointer therefore stays where it was, and tweening the root
      // moves it.
      Vector3 currentPosition = Indicator.position;
      _canvas.renderMode = RenderMode.WorldSpace;
      transform.position = currentPosition;
      Indicator.localPosition = Vector3.zero;
    }

    public void Cancel() {
      if (_movement != null) {
        LeanTween.cancel(_movement.id);
      }
    }
  }
}
