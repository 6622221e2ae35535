/*
 * Moves this object each frame toward a point offset from the hero's head or body, and reports
 * once when it gets within 0.1 units. Awake disables updates and reads the offset. Launch
 * activates the GameObject, enables Update and stores the callback. Each step covers Speed ×
 * deltaTime. Beyond one unit the direction is turned by a noise angle so the path wobbles; closer
 * in it heads straight, and within one step it snaps onto the point. After reporting, it keeps
 * following the target.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using CodeBase.View.Controllers.Hero;
using Common;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.AutoTargetAttacks
{
  public class AutoHeroAimMover : MonoBehaviour
  {
    public float Speed = 6.5f;
    public float NoiseAmplitude = 70;
    public float NoiseFreq = 2;

    public FloatValue OffsetX = new FloatValue(0.2f);
    public FloatValue OffsetY = new FloatValue(1f);

    private HeroController _hero;
    private bool _follow;
    public AutoTargetAiming Aiming;
    private Vector2 _activeOffset;
    private Action<Transform, Vector2> _onAimFound;

    private void Awake()
    {
      enabled = false;
      // The offset is read only here, so it stays fixed for the life of the component.
      _activeOffset = new Vector2(OffsetX.Value(), OffsetY.Value());
    }

    [Inject]
    private void Construct(HeroController heroController)
    {
      _hero = heroController;
    }

    public void Launch(Action<Transform, Vector2> callback = null)
    {
      this.ActivateGameObject();
      enabled = true;
      _onAimFound = callback;
      _follow = true;
    }

    private void Update()
    {
      MoveToHero();
      CheckPosition();
    }

    private void CheckPosition()
    {
      // A squared distance below 0.01 means the distance is under 0.1 units.
      if ((transform.position.XY() - TargetPosition()).sqrMagnitude < 0.01f)
      {
        AimWasFound();
      }
    }

    private void AimWasFound()
    {
      _onAimFound?.Invoke(TargetTransform(), _activeOffset);
      _onAimFound = null;
    }

    private void MoveToHero()
    {
      Vector3 pos = transform.position;
      Vector2 target = TargetPosition();
      float freeLength = Speed * Time.deltaTime;
      Vector2 toChaser = target - pos.XY();
      float dist = toChaser.magnitude;

      // Snapping when the remaining distance is shorter than one step avoids overshooting and
      // oscillating around the point.
      if (dist < freeLength)
      {
        transform.position = target.AddZ(pos.z);
        return;
      }

      Vector2 freeMove = toChaser.normalized * freeLength;
      Vector3 appliedMove;
      if (dist > 1)
      {
        // SinNoise stays within ±0.8 (amplitudes 1 + 5 + 2, times 0.1). With the default
        // NoiseAmplitude of 70 the turn is therefore at most 56 degrees, and each step still has a
        // component toward the target.
        float angle = SinNoise(Time.time) * NoiseAmplitude;
        appliedMove = Quaternion.Euler(0, 0, angle) *
                      freeMove.AddZ(0);
      }
      else
      {
        appliedMove = freeMove.AddZ(0);
      }

      transform.position = pos + appliedMove;
    }

    private Vector2 TargetPosition() => TargetTransform().position.XY() + _activeOffset;

    private Transform TargetTransform()
    {
      switch (Aiming)
      {
        case AutoTargetAiming.Head:
          return _hero.Head;
        case AutoTargetAiming.Body:
          return _hero.transform;
        // Any other Aiming value falls back to the head.
        default:
          return _hero.Head;
      }
    }

    private float SinNoise(float t)
    {
      return (Mathf.Sin(t * NoiseFreq) + Mathf.Sin(t * NoiseFreq * 2.1f + t) * 5
              + Mathf.Sin(t * NoiseFreq * 3.32f + t * 1.121f) * 2) * 0.1f;
    }
  }
}
