/*
 * Flies an object along an arc from Origin toward a snapshot of the hero's position, with a phase
 * that runs from 0 to 2. Position lerps unclamped and adds Altitude·(1−(2t−1)²). The height is 0
 * at t 0, peaks at t 0.5, is 0 at the target at t 1, and drops below the line after that, reaching
 * −8·Altitude at t 2. Launch and Reverse can interrupt each other while keeping the same phase
 * rate. Each step reports the phase through OnPhaseChanged, and completion in either direction
 * enables SelfDestruct.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Components;
using CodeBase.View.Controllers.Hero;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.Projectiles.Views
{
  public class ProjectileFromBackground : MonoBehaviour
  {
    public event Action<float, bool> OnPhaseChanged;
    
    public Transform Origin;
    public Transform Target;
    public float Altitude = 1;
    public float AnimationTime = 1;
    public float StartScale = 0.2f;
    public float EndScale = 1.2f;
    private LTDescr _anim;
    private Vector3 _targetPosition;
    private Vector3 _frameDistance;
    public float Phase => _lastPhase;
    [SerializeField] private Renderer[] _renderers;
    private bool _reverse;
    private float _lastPhase;
    private float _startTime;

    public void Launch()
    {
      // The target is copied once, so later hero movement does not bend the flight.
      _targetPosition = Target.position;
      StartAnimation(false);
    }

    public void Reverse() => StartAnimation(true);

    private void StartAnimation(bool reverse)
    {
      _reverse = reverse;
      float start, end, time;

      if (_anim != null)
      {
        CancelAnimation();
        start = _lastPhase;
        // The remaining phase times AnimationTime keeps the speed constant. From phase 0.5,
        // reversing takes 0.5·AnimationTime and going forward takes 1.5·AnimationTime.
        time = (_reverse ? _lastPhase : 2 - _lastPhase) * AnimationTime;
      }
      else
      {
        start = _reverse ? 2 : 0;
        time = AnimationTime * 2;
      }

      end = _reverse ? 0 : 2;
      _anim = LeanTween.value(gameObject, Animate, start, end, time).setOnComplete(OnComplete);
    }

    [Inject]
    private void Construct(HeroController hero)
    {
      Target = hero.transform;
      _renderers = GetComponentsInChildren<Renderer>();
    }

    private void OnComplete()
    {
      _anim = null;
      GetComponent<SelfDestruct>().enabled = true;
    }

    public void ResetPosition()
    {
      transform.position = Origin.position;
      transform.localScale = new Vector3(StartScale, StartScale, StartScale);
    }

    public void CancelAnimation()
    {
      if (_anim != null)
        LeanTween.cancel(gameObject, _anim.id);

      _anim = null;
    }

    private void Animate(float t)
    {
      float delta = Time.deltaTime / AnimationTime;
      Vector3 pos = Position(t);
      transform.position = pos;
      // The object faces a point one frame of phase ahead in its direction of travel, which is
      // behind when reversed.
      Vector3 lookAt = Position(t + (_reverse ? -delta : delta));
      this.LookAt(lookAt);
      // Lerp clamps t, so the scale reaches EndScale at the target and holds it after.
      float scale = Mathf.Lerp(StartScale, EndScale, t);
      transform.localScale = new Vector3(scale, scale, 1);
      _lastPhase = t;
      OnPhaseChanged?.Invoke(_lastPhase, _reverse);
    }

    private Vector3 Position(float t)
    {
      Vector3 result = Vector3.LerpUnclamped(Origin.position, _targetPosition, t);
      float state = 1 - (t * 2 - 1) * (t * 2 - 1);
      state *= Altitude;
      result.y += state;
      return result;
    }

    private void OnDestroy() =>
      CancelAnimation();
  }
}
