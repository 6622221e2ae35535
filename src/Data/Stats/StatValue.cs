/*
 * A stat's stored Base plus a transient Mod, read together as Effective; for example, Base 10 and
 * Mod -3 give 7.
 */
using System;

namespace Data.Stats
{
  public class StatValue
  {
    public bool AllowsNegatives;
    public float Base;
    /// <summary>
    /// Marked NonSerialized, so serializers that honor the attribute keep only Base.
    /// </summary>
    [NonSerialized] public float Mod;
    public float Effective => Base + Mod;
    
    public StatValue(){}
    public StatValue(float baseValue)
    {
      Base = baseValue;
    }

    public StatValue(float baseValue, float modValue)
    {
      Base = baseValue;
      Mod = modValue;
    }

    public StatValue(StatValue other)
    {
      Base = other.Base;
      Mod = other.Mod;
      AllowsNegatives = other.AllowsNegatives;
    }
  }
}
