/*
 * Random helpers built on UnityEngine.Random. The two Range methods draw from a freshly reseeded
 * generator and then restore the previous global state, so sequences other code relies on continue
 * undisturbed. The NonUniform methods draw from the shared global state directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Random = UnityEngine.Random;

namespace Assets.CodeBase.Common
{
  public class InstantRandom
  {
    /// <summary>
    /// Incremented before every reseed, so two calls within the same TickCount millisecond still
    /// get different seeds.
    /// </summary>
    private static int _adjustment = 666;

    public static float Range(float min, float max)
    {
      var oldState = Random.state;
      Random.InitState(System.Environment.TickCount + ++_adjustment);
      var result = Random.Range(min, max);
      Random.state = oldState;
      return result;
    }

    public static int Range(int min, int max)
    {
      var oldState = Random.state;
      Random.InitState(System.Environment.TickCount + ++_adjustment);
      var result = Random.Range(min, max);
      Random.state = oldState;
      return result;
    }

    /// <summary>
    /// Spreads count points over 0..length at equal spacing, each jittered by up to half a spacing:
    /// count 3 and length 10 give spacing 5, centers 0, 5 and 10, each moved by up to ±2.5.
    /// </summary>
    public static float[] NonUniformRandom(int count, float length)
    {
      float[] result = new float[count];
      float range = length / (count - 1);
      float point = 0;
      for (int i = 0; i < count; i++)
      {
        result[i] = point + range * (2*Random.value - 1) / 2;
        point += range;
      }

      return result;
    }

    /// <summary>
    /// Draws count-1 random weights plus a fixed weight of 1, scales them to add up to sum, sorts
    /// them ascending, then multiplies by length. With count 3, weights 0.2 and 0.6, and sum 1:
    /// range is 1.8, giving 0.111, 0.333 and 0.556.
    /// </summary>
    public static double[] NonUniformRandom(int count, double sum, double length)
    {
      var result = new double[count];

      var range = 0d;
      for (int i = 0; i < count-1; i++)
      {
        result[i] = Random.value;
        range += result[i];
      }
      result[count-1] = 1;

      range += 1;

      for (int i = 0; i < count; i++)
      {
        result[i] = result[i] * sum / range;
      }

      Array.Sort(result);
      for (int i = 0; i < count; i++)
      {
        result[i] *= length;
      }

      return result;
    }

    /// <summary>
    /// A geometric series: part i is sum*r^(i-1)*(1-r)/(1-r^count), so the parts add up to sum and
    /// each is r times the one before, until the shuffle. With sum 7, count 3 and r 2, the parts
    /// are 1, 2 and 4.
    /// </summary>
    public static IList<double> NonUniformPartition(
      double sum,
      int count,
      double randomValue = 2.0)
    {
      var parts = new double[count];

      for (var i = 1; i <= count; i++)
        parts[i - 1] = sum * Math.Pow(randomValue, i - 1) * (1 - randomValue) /
                       (1 - Math.Pow(randomValue, count));

      return parts.Shuffle();
    }
  }
}
