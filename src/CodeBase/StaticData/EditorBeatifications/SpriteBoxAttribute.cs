/*
 * Marks a field or property with optional width and height values; the parameterless constructor
 * leaves both at zero.
 */
using System;

namespace CodeBase.StaticData.EditorBeatifications
{
  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public class SpriteBoxAttribute : Attribute
  {
    public float Width;
    public float Height;

    public SpriteBoxAttribute(float width, float height)
    {
      Width = width;
      Height = height;
    }

    public SpriteBoxAttribute()
    {
    }
  }
}
