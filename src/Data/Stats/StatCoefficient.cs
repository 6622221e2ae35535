/*
 * Pairs a stat with a coefficient, a stat value and a logarithm base; the short constructor sets
 * only the stat and the coefficient.
 */
using System;
using Mechanics;

namespace Data.Stats
{
  [Serializable]
  public class StatCoefficient
  {
    public StatsMain Stat;
    public float Coefficient;
    public float StatValue;
    public float LogarithmBase;

    public StatCoefficient(){}
    public StatCoefficient(StatsMain stat, float coefficient)
    {
      Stat = stat;
      Coefficient = coefficient;
    }
  }
}
