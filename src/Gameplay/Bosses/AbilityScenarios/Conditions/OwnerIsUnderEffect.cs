/*
 * Checks whether the condition's owner has the Effect status; when AppliedBy is not None, only
 * statuses applied by that effect count. Owner comes from SetOwner and is read on every call.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.StaticData.Creatures;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using UnityEngine;
using Gameplay.EffectProcessing.Common;

namespace Gameplay.Bosses.AbilityScenarios.Conditions
{
  [Serializable]
  public class OwnerIsUnderEffect : NodeCondition
  {
    public EffectTypeId Effect;
    public EffectTypeId AppliedBy;

    public override bool Satisfied(List<AbilityNode> history) => 
        AppliedBy != EffectTypeId.None ? 
          Owner.HasStatus(Effect, AppliedBy)
          : Owner.HasStatus(Effect);
  }
}
