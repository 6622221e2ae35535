/*
 * Base for ability-node conditions: subclasses answer Satisfied from the node history, the owner
 * and node are set from outside, and Reset lets stateful subclasses clear themselves.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using UnityEngine.Serialization;

namespace Gameplay.Bosses.AbilityScenarios.Conditions.Abstract
{
  [Serializable]
  public abstract class NodeCondition
  {
    public IAffectable Owner { get; private set; }
    
    public AbilityNode Node { get; set; }

    public abstract bool Satisfied(List<AbilityNode> history);

    public virtual void Reset()
    {
    }

    public void SetOwner(IAffectable owner) => Owner = owner;
    public void SetNode(AbilityNode node) => Node = node;
  }
}
