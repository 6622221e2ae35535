/*
 * Animates a shader-driven aim marker through a MaterialPropertyBlock, so the shared material is
 * left unchanged. ResetValues writes the start color, radius, width and thickness and reads the
 * two durations. OnEnable calls it, so Play tweens a 0..1 value over the sum of the durations read
 * at the last reset. During the AnimationTime share, the shape values move linearly toward their
 * end values while the color flickers. For the remaining share, everything holds at the end state
 * with FinalColor. On completion the callback runs, then the values reset and the GameObject is
 * deactivated.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Common;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.AutoTargetAttacks
{
  public class AutoAttackAimAnimation : MonoBehaviour
  {
    private static readonly int ColorProperty = Shader.PropertyToID("_Color");
    private static readonly int RadiusProperty = Shader.PropertyToID("_Radius");
    private static readonly int WidthProperty = Shader.PropertyToID("_Width");
    private static readonly int ThicknessProperty = Shader.PropertyToID("_Thickness");

    public FloatValue AnimationTime = new FloatValue(1.5f);
    public float AnimationFreq = 20.5f;
    public float AnimationPower = 2;
    public float AnimationAmpl = 2;

    public FloatValue AfterAnimationTime = new FloatValue(0.5f);


    public Color StartColor = Color.red;
    public Color FinalColor = Color.red;
    public float StartRadius = 0.763f;
    public float EndRadius = 0.126f;
    public float StartWidth = 0.215f;
    public float EndWidth = 0.05f;
    public float StartThickness = 0.215f;
    public float EndThickness = 0.3f;


    private Renderer _renderer;
    private Action _onFinishAction;
    private LTDescr _anim;
    private MaterialPropertyBlock _materialPropertyBlock;
    private float _currentAnimTime;
    private float _currentAfterAnimTime;

    private void Awake()
    {
      _renderer = GetComponent<Renderer>();
      _materialPropertyBlock = new MaterialPropertyBlock();
      // Copying the renderer's current block first keeps any other overrides it already has when
      // this block is written back.
      _renderer.GetPropertyBlock(_materialPropertyBlock);
    }

    private void OnEnable()
    {
      ResetValues();
    }

    public void Play(Action callback = null)
    {
      Debug.Log($"AutoAttackAimColorChanger {name} Play");
      _onFinishAction = callback;
      // The tween is kept in _anim so OnDestroy can cancel it. The ease is linear, so the tween
      // value equals elapsed time over total duration.
      _anim = LeanTween.value(gameObject, SetAnimatedValues,
          0, 1, _currentAnimTime + _currentAfterAnimTime)
        .setEase(LeanTweenType.linear)
        .setOnComplete(OnFinish);
    }

    public void ResetValues()
    {
      _materialPropertyBlock.SetColor(ColorProperty, StartColor);
      _materialPropertyBlock.SetFloat(RadiusProperty, StartRadius);
      _materialPropertyBlock.SetFloat(WidthProperty, StartWidth);
      _materialPropertyBlock.SetFloat(ThicknessProperty, StartThickness);
      _renderer.SetPropertyBlock(_materialPropertyBlock);

      _currentAnimTime = AnimationTime.Value();
      _currentAfterAnimTime = AfterAnimationTime.Value();
    }

    private void SetAnimatedValues(float t)
    {
      // peak is the fraction of the tween spent animating. With the defaults 1.5 and 0.5 it is 1.5
      // / 2 = 0.75.
      float peak = _currentAnimTime / (_currentAnimTime + _currentAfterAnimTime);
      float colorPower = 1;
      // Past the peak, t is pinned to 1 and colorPower stays 1, so radius, width, thickness and
      // color hold their end values.
      if (t > peak)
      {
        t = 1;
      }
      else
      {
        // t is rescaled to 0..1 over the animated share. Example with the defaults: a tween value
        // of 0.375 gives t 0.5, and 0.5^2 × 20.5 = 5.125. Its sine is about -0.92, and times 2 ×
        // 0.5 that stays about -0.92, which is clamped to 0, so the color is StartColor. The
        // trailing factor t keeps the flicker weak near the start.
        t /= peak;
        colorPower = Mathf.Sin(Mathf.Pow(t, AnimationPower) * AnimationFreq) * AnimationAmpl * t;
        colorPower = Mathf.Clamp(colorPower, 0, 1);
      }

      _materialPropertyBlock.SetColor(ColorProperty, Color.Lerp(StartColor, FinalColor, colorPower));
      _materialPropertyBlock.SetFloat(RadiusProperty, Mathf.Lerp(StartRadius, EndRadius, t));
      _materialPropertyBlock.SetFloat(WidthProperty, Mathf.Lerp(StartWidth, EndWidth, t));
      _materialPropertyBlock.SetFloat(ThicknessProperty, Mathf.Lerp(StartThickness, EndThickness, t));
      _renderer.SetPropertyBlock(_materialPropertyBlock);
    }

    private void OnFinish()
    {
      _anim = null;
      // Clearing the callback right after invoking it makes each one fire at most once.
      _onFinishAction?.Invoke();
      _onFinishAction = null;
      ResetValues();
      this.DeactivateGameObject();
    }

    private void CancelAnimation()
    {
      // This is called only from OnDestroy and stops the tween from calling SetAnimatedValues on a
      // destroyed object.
      if (_anim != null)
      {
        LeanTween.cancel(gameObject, _anim.id);
      }
    }

    private void OnDestroy()
    {
      CancelAnimation();
    }
  }
}
