/*
 * Compares the hero's current hp percentage with HpPercentage using the selected Comparison; the
 * hero is reached through the wrapper injected in Construct.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using UnityEngine;
using UnityEngine.Serialization;
using Infrastructure.Injection;
using CodeBase.View.Controllers.Hero;
using Zenject;

namespace Gameplay.Bosses.AbilityScenarios.Conditions
{
  [Serializable]
  public class HeroHpPercentageCondition : NodeCondition
  {
    /// <summary>
    /// Loads values serialized under the name Conparison into this field.
    /// </summary>
    [FormerlySerializedAs("Conparison")]
    public ConditionComparison Comparison;
    public float HpPercentage;
    
    private LazyResolve<HeroController> _hero;

    [Inject]
    public void Construct(LazyResolve<HeroController> hero) => 
      _hero = hero;

    public override bool Satisfied(List<AbilityNode> history)
    {
      float hpPercentage = _hero.Value.Affectable.CurrentHpPercentage;

      switch (Comparison)
      {
        case ConditionComparison.Equals:
          // Mathf.Epsilon is the smallest positive float, so Equals holds only when both values
          // are practically identical; for example, 0.5 matches 0.5 but not 0.5001.
          return Math.Abs(hpPercentage - HpPercentage) < Mathf.Epsilon;
        case ConditionComparison.GreaterThan:
          return hpPercentage > HpPercentage;
        case ConditionComparison.LesserThan:
          return hpPercentage < HpPercentage;
        case ConditionComparison.GreaterOrEqualThan:
          return hpPercentage >= HpPercentage;
        case ConditionComparison.LesserOrEqualThan:
          return hpPercentage <= HpPercentage;
        // Unknown comparison values fail.
        default:
          return false;
      }
    }
  }
}
