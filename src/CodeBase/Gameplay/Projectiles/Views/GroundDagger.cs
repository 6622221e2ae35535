/*
 * Animates a dagger from its current position to a point on the ground, then shows a ground crack.
 * Throw sets the shader's ground line and points the renderer at the target. It places the crack,
 * then tweens position and scale over distance/speed seconds, so a distance of 6 at speed 3 takes
 * 2 s. OnComplete stops the trail emitter, plays the impact sound and enables the crack, which
 * OnEnable hides again when the object is reused.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.BehaviourModules;
using UnityEngine;
using View.Components.Sounds;

namespace CodeBase.Gameplay.Projectiles.Views
{
  public class GroundDagger : ThrowableObject
  {
    public GroundDaggerMaterial GroundDaggerMaterial;
    public GameObject GroundCrack;
    public EmitEffects EffectEmitter;
    public PlayRandomSound HitGroundAudio;
    private LTDescr _anim;
    private Vector2 _to;
    private Vector2 _from;
    private Vector2 _targetScale;
    private Vector2 _initialScale;

    private void OnEnable() => 
      GroundCrack.SetActive(false);

    public override void Throw(Vector2 target, Vector2 targetScale, float speed, LeanTweenType ease = LeanTweenType.linear)
    {
      GroundCrack.transform.rotation = Quaternion.Euler(60, 0, Random.Range(0, 360));

      if (EffectEmitter)
        EffectEmitter.SetProducer(OverridenProducer);
        
      GroundDaggerMaterial.SetGroundY(target.y);
      _from = transform.position.XY();
      // SetCrackPosition reads this rotation, so the LookAt must come first.
      GroundDaggerMaterial.Renderer.LookAt(target.AddZ(0));
      SetCrackPosition();
      // Cancelling first keeps an earlier tween from also driving the transform.
      CancelAnimation();
      SetTargetScale(targetScale);
      _to = target;
      _initialScale = transform.localScale.XY();
      float time = (_from - target).magnitude / speed;
      _anim = LeanTween.value(gameObject, AnimateStep, 0f, 1f, time).setEase(ease).setOnComplete(OnComplete);
    }

    private void SetCrackPosition()
    {
      float parentLossyScale = GroundCrack.transform.parent.lossyScale.y;
      float crackOffset = GroundDaggerMaterial.Renderer.transform.localScale.y 
        * GroundDaggerMaterial.GroundOffset.Value();
      // Dividing by the parent's world y scale turns the world-sized offset into the crack's local
      // space.
      crackOffset /= parentLossyScale;
      float halfRotationAngle = GroundDaggerMaterial.Renderer.transform.rotation.eulerAngles.z * Mathf.Deg2Rad;
      Vector3 position = new Vector3(crackOffset / Mathf.Tan(halfRotationAngle) * .66f, crackOffset);
      GroundCrack.transform.localPosition = position;
    }

    private void SetTargetScale(Vector2 targetScale) => 
      _targetScale = targetScale;

    /// <summary>
    /// t runs from 0 to 1 with the tween's ease, and z is pinned to 0 for position and 1 for scale.
    /// </summary>
    private void AnimateStep(float t)
    {
      transform.position = Vector2.Lerp(_from, _to, t).AddZ(0);
      transform.localScale = Vector2.Lerp(_initialScale, _targetScale, t).AddZ(1);
    }

    protected void OnComplete()
    {
      _anim = null;

      if (EffectEmitter) 
        EffectEmitter.SwitchOff();

      if (HitGroundAudio) 
        HitGroundAudio.Play();

      GroundCrack.SetActive(true);
    }

    private void CancelAnimation()
    {
      if (_anim != null)
        LeanTween.cancel(gameObject, _anim.id);
    }
  }
}
