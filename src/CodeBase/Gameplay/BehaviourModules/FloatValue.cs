using System;
using UnityEngine;

namespace Common
{
  /// <summary>
  /// An inspector number given as a fixed value or as a range: Value() rolls anew within
  /// [MinValue, MaxValue] on each call, so new FloatValue(2, 8) may give 3.7 and then 6.1.
  /// </summary>
  [Serializable]
  public class FloatValue
  {
    public float MinValue;
    public float MaxValue;

    public FloatValue(float value) : this(value, value) { }

    public FloatValue(float minValue, float maxValue)
    {
      MinValue = minValue;
      MaxValue = maxValue;
    }

    public float Value() => UnityEngine.Random.Range(MinValue, MaxValue);

    /// <summary>
    /// t = 0 gives MinValue and t = 1 gives MaxValue.
    /// </summary>
    public float Lerp(float t) => Mathf.Lerp(MinValue, MaxValue, t);
  }
}
