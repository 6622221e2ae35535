/*
 * Moves the object up or down between the y positions of Positions, one stop per call. It uses the
 * same nearest-stop search and the same chaining through _nextPoint as DropletPuzzleMover, with no
 * sound or input handling.
 */
using System;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle {
  public class DropletPuzzleMoverVertical : MonoBehaviour {
    public Transform[] Positions = Array.Empty<Transform>();
    public float Speed = 1;
    public LeanTweenType EaseType = LeanTweenType.linear;
    private LTDescr _anim;
    private float? _nextPoint;

    public void MoveUp() => 
      Move(1);

    public void MoveDown() => 
      Move(-1);

    /// <summary>
    /// Only the sign of direction matters, because scaling the distances by it does not change
    /// their order.
    /// </summary>
    public void Move(float direction) {
      float currentY = transform.position.y;
      float y = currentY;
      if (_nextPoint.HasValue && Math.Abs(Mathf.Sign(_nextPoint.Value - currentY) - Mathf.Sign(direction)) < float.Epsilon)
        y = _nextPoint.Value;

      int index = FindNextPointY(direction, y);
      
      if (index != -1) {
        CancelAnimation();
        StartMoving(Positions[index].position.y);
        _nextPoint = Positions[index].position.y;
      }
    }

    private void StartMoving(float toY) {
      float direction = Mathf.Abs(transform.position.y - toY);
      if (direction < float.Epsilon)
        return;

      _anim = LeanTween.moveY(gameObject, toY, direction / Speed)
        .setEase(EaseType)
        .setOnComplete(o => {
          _anim = null;
          _nextPoint = null;
        });
    }

    private int FindNextPointY(float dir, float y) {
      int index = -1;
      float maxDistance = float.MaxValue;
      for (int i = 0; i < Positions.Length; i++) {
        float t = dir * (Positions[i].position.y - y);
        if (t < float.Epsilon || t > maxDistance)
          continue;
        
        maxDistance = t;
        index = i;
      }

      return index;
    }

    /// <summary>
    /// Searches from the current y rather than from a pending target, so it tells whether any stop
    /// lies beyond the object itself.
    /// </summary>
    public bool CanBeMoved(float dir) => 
      FindNextPointY(dir, transform.position.y) != -1;

    private void CancelAnimation() {
      if (_anim != null) {
        LeanTween.cancel(gameObject, _anim.id);
        _anim = null;
      }

      _nextPoint = null;
    }
  }
}
