/*
 * Checks whether the hero currently has the Effect status, optionally narrowed to statuses applied
 * by a given effect.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.StaticData.Creatures;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using UnityEngine;
using Gameplay.EffectProcessing.Common;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.Gameplay.Mechanics;
using Infrastructure.Injection;
using CodeBase.View.Controllers.Hero;
using Zenject;

namespace Gameplay.Bosses.AbilityScenarios.Conditions
{
  [Serializable]
  public class HeroIsUnderEffect : NodeCondition
  {
    public EffectTypeId Effect;
    
    [Tooltip("Constrain to only applied by another effect")]
    public EffectTypeId AppliedBy;
    
    /// <summary>
    /// Injected through Construct; Satisfied reads the hero through its Value on every call.
    /// </summary>
    private LazyResolve<HeroController> _hero;

    [Inject]
    public void Construct(LazyResolve<HeroController> hero) => 
      _hero = hero;

    public override bool Satisfied(List<AbilityNode> history)
    {
      IAffectable appliedTo = _hero.Value.Affectable;
      
      // EffectTypeId.None means no constraint, so any source of Effect counts; any other value
      // uses the two-argument HasStatus overload.
      if (AppliedBy != EffectTypeId.None) 
        return appliedTo.HasStatus(Effect, AppliedBy);

      return appliedTo.HasStatus(Effect);
    }
  }
}
