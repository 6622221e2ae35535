/*
 * Tutorial parry indicator that moves itself to the parry position and fades in a mouse icon. The
 * icon's right button shows unpressed while the ring shrinks and pressed once it finishes. Hiding
 * a ring also hides the mouse, and disabling cancels the fade and all ring animations.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.BehaviourModules.Tutorial.Behaviours {
  public class TutorialParryIndicator : SingleParryIndicator {
    public CanvasGroup MouseCanvasGroup;
    public float MouseFadeInTime = 0.2f;

    private LTDescr _fadeAnimation;
    public Image RightMouseImage;
    public Sprite UnpressedSprite;
    public Sprite PressedSprite;
    
    public override void Show(Vector3 position, float duration) {
      // Moved before base.Show so the mouse icon appears at the parry point; the base places the
      // ring itself separately.
      transform.position = new Vector3(position.x, position.y, transform.position.z);
      SetMouseVisibility(true);
      IndicateRightButtonPressed(false);
      FadeInMouse();
      base.Show(position, duration);
    }

    public override void CancelAll() {
      if (_fadeAnimation != null)
        LeanTween.cancel(_fadeAnimation.id);
      
      base.CancelAll();
    }

    public void SetMouseVisibility(bool visibility) {
      MouseCanvasGroup.gameObject.SetActive(visibility);
    }

    protected override void AfterAnimation(ParryIndicatorAnimation ring) {
      base.AfterAnimation(ring);
      IndicateRightButtonPressed(true);
    }

    protected override void OnDisabled() {
      base.OnDisabled();
      CancelAll();
    }

    protected override void Hide(ParryIndicatorAnimation ring) {
      SetMouseVisibility(false);
      base.Hide(ring);
    }

    private void IndicateRightButtonPressed(bool pressed) {
      if (RightMouseImage != null) {
        RightMouseImage.sprite = pressed ? PressedSprite : UnpressedSprite;
      }
    }

    private void FadeInMouse() {
      if (MouseCanvasGroup.gameObject.activeSelf == false) {
        return;
      }

      // Alpha is reset to 0 so that each Show fades in from transparent, even if a previous fade
      // was cut short.
      MouseCanvasGroup.alpha = 0f;
      _fadeAnimation = LeanTween.alphaCanvas(MouseCanvasGroup, 1f, MouseFadeInTime)
               .setOnComplete(() => {
                     _fadeAnimation = null;
                   });
    }
  }
}
