/*
 * Marker attribute for fields or properties that carries no data of its own.
 */
using System;

namespace CodeBase.StaticData.EditorBeatifications
{
  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public class ToggleButtonAttribute : Attribute
  {
    public ToggleButtonAttribute()
    {
    }
  }
}
