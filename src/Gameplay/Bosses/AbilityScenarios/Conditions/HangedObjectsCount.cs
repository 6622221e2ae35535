/*
 * Compares how many active objects carry the HangedObject tag against Count, using the chosen
 * Comparison.
 */
using System;
using System.Collections.Generic;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using UnityEngine;

namespace Gameplay.Bosses.AbilityScenarios.Conditions
{
  [Serializable]
  public class HangedObjectsCount : Abstract.NodeCondition
  {
    public int Count;
    public ConditionComparison Comparison;

    public override bool Satisfied(List<AbilityNode> history)
    {
      // The scene is searched on every call, so the count reflects the moment of evaluation.
      // Example: Count 2 with GreaterOrEqualThan holds for two or more tagged objects.
      int objectsOnPlatform = GameObject.FindGameObjectsWithTag("HangedObject").Length;
      switch (Comparison)
      {
        case ConditionComparison.Equals:
          return objectsOnPlatform == Count;
        case ConditionComparison.GreaterThan:
          return objectsOnPlatform > Count;
        case ConditionComparison.LesserThan:
          return objectsOnPlatform < Count;
        case ConditionComparison.GreaterOrEqualThan:
          return objectsOnPlatform >= Count;
        case ConditionComparison.LesserOrEqualThan:
          return objectsOnPlatform <= Count;
        // Any other comparison value fails.
        default:
          return false;
      }
    }
  }
}
