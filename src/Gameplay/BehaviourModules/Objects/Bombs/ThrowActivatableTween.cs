/*
 * Moves an activatable object along a thrown path and activates it on landing. Throw starts a
 * LeanTween from 0 to 1 over the given time. Each step eases x with a cubic ease-out and y with a
 * bounce ease-out, spins one full turn and pins z to 0. On completion the rotation is reset and
 * IActivatable.Activate runs. If the owning monster is killed or the object is destroyed first,
 * the tween is cancelled so Activate never fires.
 */
using CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects.Bombs
{
  [RequireComponent(typeof(IActivatable))]
  public class ThrowActivatableTween : EnemyDependant
  {
    private Vector3 _start;
    private Vector3 _end;
    private float _time;

    private IActivatable _activatable;
    private LTDescr _throwAnim;

    protected override void OnAwake()
    {
      base.OnAwake();
      _activatable = GetComponent<IActivatable>();
    }
    
    protected override void OnStart()
    {
      base.OnStart();
      if (Parent)
      {
        Parent.MonsterKilled += BombDestroyed;
      }
    }
    
    private void BombDestroyed(MonsterKilledArgs args)
    {
      Cancel();
      if (Parent)
      {
        Parent.MonsterKilled -= BombDestroyed;
      }
    }

    public void Throw(Vector3 from, Vector3 to, float time)
    {
      _start = from;
      _end = to;
      _time = time;

      _throwAnim = LeanTween.value(gameObject, ThrowObject, 0f, 1f, _time)
        .setOnComplete(Activate);
    }
    
    private void ThrowObject(float phase)
    {
      var horizontalPhase = EaseOutCubic(phase);
      var horizontal = Mathf.Lerp(_start.x, _end.x, horizontalPhase);
      var verticalPhase = EaseOutBounce(phase);
      var vertical = Mathf.Lerp(_start.y, _end.y, verticalPhase);
      transform.position = new Vector3(horizontal, vertical, 0f);
      transform.rotation = Quaternion.Euler(0f, 0f, EaseOutCubic(phase) * 360f);
    }

    private void Activate()
    {
      transform.rotation = Quaternion.identity;
      _throwAnim = null;
      _activatable.Activate();
    }

    protected override void OnDestroying()
    {
      base.OnDestroying();
      if (Parent)
      {
        Parent.MonsterKilled -= BombDestroyed;
      }
      Cancel();
    }

    private void Cancel()
    {
      if (_throwAnim != null)
      {
        LeanTween.cancel(_throwAnim.id);
        _throwAnim = null;
      }
    }
    
    /// <summary>
    /// Fast start, slow end: x = 0.5 gives 1 - 0.125 = 0.875.
    /// </summary>
    private static float EaseOutCubic(float x)
    {
      return 1f - Mathf.Pow(1f - x, 3f);
    }
    
    /// <summary>
    /// Four parabolic arcs: the curve reaches 1 at x ≈ 0.364, dips to 0.75, 0.9375 and 0.984375
    /// between arcs, and ends at 1 when x is 1. In each branch the assignment inside the product
    /// runs first, so the shifted x is squared.
    /// </summary>
    private static float EaseOutBounce(float x)
    {
      if (x < 1f / 2.75f)
      {
        return 7.5625f * x * x;
      }
      if (x < 2f / 2.75f)
      {
        return 7.5625f * (x -= 1.5f / 2.75f) * x + 0.75f;
      }
      if (x < 2.5f / 2.75)
      {
        return 7.5625f * (x -= 2.25f / 2.75f) * x + 0.9375f;
      }
      return 7.5625f * (x -= 2.625f / 2.75f) * x + 0.984375f;
    }
  }
}
