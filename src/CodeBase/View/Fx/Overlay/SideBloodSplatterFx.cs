/*
 * Plays a one-shot splatter on an overlay image. Activate shows the object, raises the material's
 * _Intensity from 0 to 1 over FxTime, waits PauseTime, then fades the image alpha from 1 to 0 over
 * FateOutTime and hides the object. The running LeanTween sequence is kept in _animation, which
 * drives IsPlaying and is cleared when the fade ends or when Cancel runs.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace CodeBase.View.Fx.Overlay
{
  public class SideBloodSplatterFx : MonoBehaviour
  {
    public Image Image;

    public float FxTime = 0.3f;
    public LeanTweenType FxEase = LeanTweenType.linear;

    public float FateOutTime = 0.2f;
    public float PauseTime = 0.2f;
    public float Alpha = 1f;

    private static readonly int IntensityHash = Shader.PropertyToID("_Intensity");

    private Material _material;
    private LTSeq _animation;

    /// <summary>
    /// Each read of these properties builds a new tween, so they are read only when Activate
    /// assembles the sequence.
    /// </summary>
    private LTDescr StartingAnimation => LeanTween
      .value(gameObject, SetIntensityToMaterial, 0f, 1f, FxTime)
      .setEase(FxEase);

    private LTDescr FinishingAnimation =>
      LeanTween.value(gameObject, SetAlphaToImage, 1f, 0f, FateOutTime)
        .setEase(FxEase)
        .setOnComplete(OnFadeOutEnd);

    private void Awake()
    {
      // Each instance works on its own copy of the image material, so the intensity set here does
      // not change other images that share the original.
      _material = Image.material = new Material(Image.material);
    }

    public void Activate()
    {
      this.ActivateGameObject();
      // Resets the start values so that a reactivated effect begins from zero intensity and full
      // alpha.
      SetIntensityToMaterial(0f);
      SetAlphaToImage(1f);
      _animation = LeanTween.sequence(true);
      _animation.append(StartingAnimation);
      _animation.append(PauseTime);
      _animation.append(FinishingAnimation);
    }

    private void SetIntensityToMaterial(float intensity)
    {
      _material.SetFloat(IntensityHash, intensity);
    }

    private void OnFadeOutEnd()
    {
      _animation = null;
      this.DeactivateGameObject();
    }

    private void SetAlphaToImage(float alpha)
    {
      // The Alpha field scales the tween value; a tween value of 0.5 with Alpha 0.8 gives 0.4.
      Image.color = Image.color.Alpha(alpha * Alpha);
    }

    public void Cancel()
    {
      if (_animation != null)
      {
        LeanTween.cancel(_animation.id);
        _animation = null;
      }

      this.DeactivateGameObject();
    }

    public bool IsPlaying => _animation != null;

    private void OnDestroy()
    {
      // Stops the running sequence for this object when it is destroyed.
      Cancel();
    }
  }
}
