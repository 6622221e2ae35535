/*
 * Config for one primary stat: its starting base value and its coefficient entries for other
 * stats.
 */
using System;
using Mechanics;

namespace Data.Stats
{
  [Serializable]
  public class PrimaryStatProfile
  {
    public StatsMain PrimaryStat; 
    public int StartStatBaseValue;
    public StatCoefficient[] StatCoefficients = Array.Empty<StatCoefficient>();

    public PrimaryStatProfile(){}
    public PrimaryStatProfile(StatsMain primaryStat)
    {
      PrimaryStat = primaryStat;
    }

    /// <summary>
    /// Scans StatCoefficients and returns true on the first entry for the given stat; an empty
    /// array gives false.
    /// </summary>
    public bool DependencyExists(StatsMain secondaryStat)
    {
      foreach (var coefficient in StatCoefficients)
        if (coefficient.Stat == secondaryStat)
          return true;

      return false;
    }
  }
}
