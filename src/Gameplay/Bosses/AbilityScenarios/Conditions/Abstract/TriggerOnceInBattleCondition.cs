using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Bosses.AbilityScenarios.Conditions.Abstract
{
  /// <summary>
  /// A condition that will remain satisfied once it's first condition call is evaluated to be true.
  /// After it's reset following a trigger, it stays unsatisfied until a new battle.
  /// </summary>
  [Serializable]
  public abstract class TriggerOnceInBattleCondition : NodeCondition
  {
    /// <summary>
    /// Triggered latches the first success; AlreadyProcessed blocks any further success for the
    /// rest of the battle.
    /// </summary>
    private bool Triggered { get; set; }
    private bool AlreadyProcessed { get; set; }

    /// <summary>
    ///   Can be used for one time effects, like initializing for whole battle
    /// </summary>
    public void ResetForNewBattle()
    {
      // Both flags must be cleared here, or the condition stays dead in the next battle.
      AlreadyProcessed = false;
      Triggered = false;
    }

    public override void Reset()
    {
      base.Reset();

      // A reset before the trigger fires leaves the condition able to trigger later; only a reset
      // after a trigger retires it.
      if (Triggered) 
        AlreadyProcessed = true;
    }

    public sealed override bool Satisfied(List<AbilityNode> history)
    {
      // Retirement is checked before the latch, so a trigger that has been reset reports false
      // rather than true.
      if (AlreadyProcessed)
        return false;

      //Once this condition is triggered, it stays satisfied until it's reset.
      if (Triggered)
        return true;

      if (SatisfiedOnce(history))
      {
        Triggered = true;
        return true;
      }

      return false;
    }

    public virtual bool SatisfiedOnce(List<AbilityNode> history) => false;
  }
}
