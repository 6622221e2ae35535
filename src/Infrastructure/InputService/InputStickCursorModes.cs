/*
 * Strategies that compute the stick-driven cursor position each update. FreeMoveStickCursorMode
 * adds speed × stick × time, so a full right stick at 800 moving for 0.02 s shifts the cursor 16
 * pixels. RubberStickCursorMode lets the stick push the cursor away from a pivot while a tension
 * curve pulls it back. It keeps pulling when the stick is idle, and it restores the cursor's
 * earlier position when disabled.
 */
using UnityEngine;

namespace Infrastructure.InputService
{
  public abstract class StickCursorMode : MonoBehaviour
  {
    public abstract Vector2 UpdatePosition(InputStickCursor stickCursor, Vector2 input, float deltaTime);

    /// <summary>
    /// The default has no setter and so reads false; idle updates are skipped unless a mode
    /// overrides this.
    /// </summary>
    public virtual bool UpdatePositionWithoutInput { get; }

    public virtual void OnModeEnabled(InputStickCursor stickCursor)
    {
    }

    public virtual void OnModeDisabled(InputStickCursor stickCursor)
    {
    }
  }

  public class FreeMoveStickCursorMode : StickCursorMode
  {
    public float CursorSpeed = 800f;

    public override Vector2 UpdatePosition(InputStickCursor stickCursor, Vector2 input, float deltaTime)
    {
      Vector2 newPosition = stickCursor.VirtualMouse.CurrentVirtualMousePosition();
      Vector2 delta = CursorSpeed * input * deltaTime;

      return newPosition + delta;
    }
  }

  public class RubberStickCursorMode : StickCursorMode
  {
    public float CursorSpeed = 1200;
    public float ActionRadius = 200;
    public AnimationCurve TensionCurve = AnimationCurve.Linear(0, 0, 1, 1);
    public float ReturnSpeed = 5;

    private Vector2 _initialPosition;
    private Vector2 _pivot;

    public void SetPivot(Vector2 pivot)
    {
      _pivot = pivot;
    }

    public void SetActionRadius(float newActionRadius)
    {
      ActionRadius = newActionRadius;
    }

    public override bool UpdatePositionWithoutInput => true;

    /// <summary>
    /// Enabling saves the cursor's position and jumps it to the pivot. SetPivot must therefore run
    /// before this mode is activated.
    /// </summary>
    public override void OnModeEnabled(InputStickCursor stickCursor)
    {
      _initialPosition = stickCursor.VirtualMouse.CurrentVirtualMousePosition();
      stickCursor.SetCursorPosition(_pivot);
    }

    public override void OnModeDisabled(InputStickCursor stickCursor)
    {
      stickCursor.SetCursorPosition(_initialPosition);
    }

    public override Vector2 UpdatePosition(InputStickCursor stickCursor, Vector2 input, float deltaTime)
    {
      Vector2 currentPosition = stickCursor.VirtualMouse.CurrentVirtualMousePosition();
      Vector2 pivotDelta = currentPosition - _pivot;

      Vector2 speedDelta = CursorSpeed * input * deltaTime;

      float distance = pivotDelta.magnitude;
      float normalizedDistance = distance / ActionRadius;
      // Take defaults, a linear curve, and a cursor 100 pixels from the pivot: normalized distance
      // is 0.5 and the pull is 600 px/s. With the stick idle it is multiplied by 5 to 3000 px/s,
      // and over 0.02 s that moves the cursor 60 px back toward the pivot.
      float distanceSpeed = CursorSpeed * TensionCurve.Evaluate(normalizedDistance);
      if (speedDelta == Vector2.zero)
        distanceSpeed *= ReturnSpeed;
      float distanceDelta = distanceSpeed * deltaTime;

      // The pull is capped at the remaining distance. With 0.05 s above, 150 px is cut to 100 and
      // the cursor lands on the pivot instead of passing it.
      distanceDelta = Mathf.Min(distanceDelta, distance);
      // At the pivot, normalized gives the zero vector, so there is no pull.
      Vector2 goBackToPivotDelta = -pivotDelta.normalized * distanceDelta;

      return currentPosition + speedDelta + goBackToPivotDelta;
    }
  }
}
