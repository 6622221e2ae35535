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
  /// This condition will remain 'satisfied' until it's reset.
  /// </summary>
  [Serializable]
  public abstract class TriggerCondition : NodeCondition
  {
    /// <summary>
    /// Latches after the first true result so later checks skip SatisfiedOnce.
    /// </summary>
    private bool Triggered { get; set; }

    public override void Reset()
    {
      // Subclasses overriding Reset should call this base so the latch clears.
      base.Reset();

      Triggered = false;
    }

    public sealed override bool Satisfied(List<AbilityNode> history)
    {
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

    /// <summary>
    /// Subclasses override this; the default never triggers.
    /// </summary>
    public virtual bool SatisfiedOnce(List<AbilityNode> history) => false;
  }
}
