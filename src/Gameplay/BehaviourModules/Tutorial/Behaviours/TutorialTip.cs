/*
 * Fades a tutorial tip's text, its outline and every child Image together through SetAlpha. Show
 * activates the object and fades in from 0. Hide fades to 0, then deactivates the object, cancels
 * the mouse indicator and calls onExit.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.BehaviourModules.Tutorial.Behaviours {
  public class TutorialTip : ControllerBase
  {
    public TMP_Text Text;
    public TutorialMouseIndicator MouseIndicator;

    private Image[] _images;
    
    private LTDescr _fadeAnimation;
    
    protected override void OnAwake() {
      base.OnAwake();
      // Includes inactive children, so images that are shown later still fade.
      _images = GetComponentsInChildren<Image>(true);
    }

    public void SetAlpha(float alpha) {
      Text.alpha = alpha;
      Color outlineColor = Text.outlineColor;
      outlineColor.a = alpha;
      Text.outlineColor = outlineColor;
     
      foreach (Image image in _images) {
        image.Alpha(alpha);
      }
    }

    public void Show(float fadeTime) {
      gameObject.SetActive(true);

      // With no fade time, the object is only activated, and the alpha stays at whatever it was
      // last set to.
      if (fadeTime <= 0) {
        return; 
      }
      
      SetAlpha(0);
      _fadeAnimation = LeanTween.value(gameObject, SetAlpha, 0, 1, fadeTime)
               .setOnComplete(() => {
                     _fadeAnimation = null;
                   });
    }

    protected override void OnDestroying() {
      base.OnDestroying();
      if (_fadeAnimation != null) {
        LeanTween.cancel(_fadeAnimation.id);
      }
    }

    public void Hide(float fadeTime, System.Action onExit) {
      // Always fades from 1, so hiding during a fade-in jumps to full alpha first.
      _fadeAnimation = LeanTween.value(gameObject, SetAlpha, 1, 0, fadeTime)
               .setOnComplete(() => {
                     gameObject.SetActive(false);
                     MouseIndicator?.Cancel();
                     onExit?.Invoke();
                   });
    }
  }
}
