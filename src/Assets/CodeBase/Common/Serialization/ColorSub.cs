/*
 * Float copy of a Unity Color for serialization, with conversions both ways that keep each channel
 * unchanged.
 */
using UnityEngine;

namespace Assets.CodeBase.Common.Serialization
{
  public class ColorSub
  {
    public float A;
    public float R;
    public float G;
    public float B;

    public static ColorSub FromColor(Color color) =>
      new ColorSub {A = color.a, R = color.r, G = color.g, B = color.b};

    public Color ToColor() => new Color(R, G, B, A);
  }
}
