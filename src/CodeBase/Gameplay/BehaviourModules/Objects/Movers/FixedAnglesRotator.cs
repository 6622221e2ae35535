/*
 * Turns the object about its z axis to preset angles in Angles, using a LeanTween value tween at a
 * fixed speed in degrees per second. Rotate finds the nearest preset strictly ahead in the chosen
 * direction, cancels any running tween and starts a new one. When that tween finishes, Rotate
 * reports the reached index and angle through OnRotationComplete. RotateTo accepts any angle and
 * stores its tween in _anim, which the completion callback clears, so CancelAnimation only ever
 * cancels a live tween.
 */
using System;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Movers
{
  public class FixedAnglesRotator : MonoBehaviour
  {
    [Range(0, 360)] public float[] Angles = Array.Empty<float>();
    public float RotationalSpeed = 30;
    private LTDescr _anim;
    public Action<int, float> OnRotationComplete;

    public void Rotate(bool clockwise)
    {
      // A result of -1 means no preset lies ahead, which happens when Angles is empty or every
      // preset equals the current angle.
      int angleIndex = NextAngleIndex(clockwise);

      if (angleIndex == -1)
        return;
      
      CancelAnimation();
      RotateTo(Angles[angleIndex], clockwise, () => OnRotationComplete?.Invoke(angleIndex, Angles[angleIndex]));
    }

    public void RotateTo(float angle, bool clockwise, Action callback = null)
    {
      float currentRotation = transform.rotation.eulerAngles.z;
      float distance = AngleDistance(angle, currentRotation, clockwise);

      // The duration scales with the distance, so 90 degrees at the default speed of 30 takes 3
      // seconds.
      float speedTime = distance / RotationalSpeed;
      _anim = LeanTween.value(gameObject, t => Rotate(currentRotation, distance, clockwise, t), 0, 1, speedTime)
        .setOnComplete(() =>
        {
          _anim = null;
          callback?.Invoke();
        });
    }

    private void Rotate(float from, float distance, bool clockwise, float t)
    {
      // Clockwise steps lower the z angle, which is why the sign is negated.
      float sign = clockwise ? -1 : 1;
      float newDegree = from + sign * distance * t;
      // The result stays within (-360, 360), and Quaternion.Euler accepts negative values.
      newDegree %= 360;
      transform.rotation = Quaternion.Euler(0, 0, newDegree);
    }

    private int NextAngleIndex(bool clockwise)
    {
      int nextIndex = -1;
      float currentDegree = transform.rotation.eulerAngles.z;
      float minDistance = float.MaxValue;
      
      for (int i = 0; i < Angles.Length; i++)
      {
        float distance = AngleDistance(Angles[i], currentDegree, clockwise);

        // Presets at roughly zero distance are skipped, so repeated calls move on to the next
        // preset instead of staying put. On a tie, the later index wins.
        if (distance < float.Epsilon || distance > minDistance) continue;

        minDistance = distance;
        nextIndex = i;
      }
      
      return nextIndex;
    }

    private void CancelAnimation()
    {
      if (_anim != null)
      {
        LeanTween.cancel(_anim.id);
        _anim = null;
      }
    }

    private static float AngleDistance(float target, float source, bool clockwise)
    {
      // Gives the signed shortest difference in the range [-180, 180). For target 90 and source 30
      // this is 60, so 60 counterclockwise or 300 clockwise. For target 30 and source 90 it is
      // -60, so 60 clockwise or 300 counterclockwise.
      var distance = Mod(target - source + 180, 360) - 180;

      if (clockwise)
      {
        distance = distance > 0 
          ? 360 - distance 
          : -distance;
      }
      else if (distance < 0)
        distance += 360;

      return distance;

    }

    /// <summary>
    /// Floored modulo, which always returns a value in [0, n) even when a is negative.
    /// </summary>
    private static float Mod(float a, float n) => a - Mathf.Floor(a / n) * n;
  }
}
