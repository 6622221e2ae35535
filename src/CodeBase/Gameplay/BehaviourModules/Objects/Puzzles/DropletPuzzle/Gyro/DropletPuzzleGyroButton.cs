/*
 * A clickable lever that tilts to Angle and back on each click and then notifies OnClicked. A
 * LeanTween sequence rotates over AnimationTime, waits, plays the off sound, rotates back to 0 and
 * clears _anim. Clicks are ignored while a sequence runs, so neither the toggle nor OnClicked
 * fires again until it ends.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Gyro
{
  public class DropletPuzzleGyroButton : MonoBehaviour, IPointerClickHandler
  {
    public float DirectionY = 1;
    public float AnimationTime = 0.3f;
    public float FullTime = 1f;
    public LeanTweenType AnimationEase = LeanTweenType.linear;
    public float Angle = -10;

    /// <summary>
    /// Flipped on every accepted click.
    /// </summary>
    private bool _selected;
    public Action<DropletPuzzleGyroButton> OnClicked;
    public AudioSource AudioSource;
    public AudioClip AudioOn;
    public AudioClip AudioOff;

    private LTSeq _anim;

    public void OnPointerClick(PointerEventData eventData)
    {
      if (_anim != null)
      {
        return;
      }
      _selected = !_selected;
      StartAnimation();
      OnClicked?.Invoke(this);
    }

    private void StartAnimation()
    {
      CancelAnimation();
      AudioSource.PlayOneShot(AudioOn);
      _anim = LeanTween.sequence(true);
      _anim.append(LeanTween.rotateZ(gameObject, Angle, AnimationTime).setEase(AnimationEase));
      // Pause sized so the whole cycle lasts about FullTime: 1 s with 0.3 s tweens waits 0.4 s.
      // Abs keeps the pause non-negative when the two tweens together exceed FullTime.
      _anim.append(Mathf.Abs(FullTime - AnimationTime * 2));
      _anim.append(()=>AudioSource.PlayOneShot(AudioOff));
      // Clearing _anim in the final tween's completion is what lets clicks through again.
      _anim.append(LeanTween.rotateZ(gameObject, 0, AnimationTime).setEase(AnimationEase).setOnComplete(()=> _anim = null));
    }

    private void CancelAnimation()
    {
      if (_anim != null)
      {
        // Cancels every LeanTween on this GameObject, not only the sequence.
        LeanTween.cancel(gameObject);
        _anim = null;
      }
    }
  }
}
