/*
 * Tags a sequence node with its spider leg, which the generator uses to filter entries and report
 * the chosen leg.
 */
using System;
using Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;

namespace Gameplay.Bosses.Challenge.ElementSpider
{
  [Serializable]
  public class SpiderNodeCustomData : NodeCustomData
  {
    public ElementalLeg Leg;

    public override string ToString() => $"Spider Leg {Leg}";
  }
}
