/*
 * Stores a 2D position with each coordinate rounded to three decimals, so 1.23456 becomes 1.235,
 * and prints it as [x,y].
 */
using UnityEngine;

namespace Assets.CodeBase.Common
{
  public class Point
  {
    public float X;
    public float Y;

    public Point(Vector2 pos)
    {
      X = RoundValue(pos.x);
      Y = RoundValue(pos.y);
    }

    private float RoundValue(float value) => (float) System.Math.Round(value, 3);

    public override string ToString() => string.Format("[{0},{1}]", X, Y);
  }
}
