/*
 * Parry ring that shrinks from StartSize to EndSize (1.25 to 0.45 by default) over the given
 * duration, keeping the z scale at 1, and passes itself to the callback when the animation is
 * done.
 */
using System;
using UnityEngine;

namespace Gameplay.BehaviourModules.Tutorial.Behaviours {
  public class RingIndicator : ParryIndicatorAnimation {
    public float StartSize = 1.25f;
    public float EndSize = 0.45f;

    private LTDescr _animation;

    public void ScaleAnimation(float duration, float startSize, float endSize, Action<ParryIndicatorAnimation> afterAnimation) {
      transform.localScale = new Vector3(startSize, startSize, 1);
      _animation = LeanTween.scale(gameObject, new Vector3(endSize, endSize, 1), duration)
               .setOnComplete(() => {
                     _animation = null;
                     afterAnimation(this);
                   });
    }

    public override void StartAnimation(float duration, Action<ParryIndicatorAnimation> afterAnimation) => 
      ScaleAnimation(duration, StartSize, EndSize, afterAnimation);

    public override void CancelAnimation() {
      // Cancelling with the complete callback still fires afterAnimation, so the owner gets the
      // ring back. After completion _animation is null, and this does nothing.
      if (_animation != null) 
        LeanTween.cancel(_animation.id, true);
    }
  }
}
