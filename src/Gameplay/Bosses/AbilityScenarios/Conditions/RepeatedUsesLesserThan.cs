/*
 * Holds unless the last Count entry nodes in the history, ignoring pauses, all match this node or
 * all share Ability.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using UnityEngine;

namespace Gameplay.Bosses.AbilityScenarios.Conditions
{
  [Serializable]
  public class RepeatedUsesLesserThan : NodeCondition
  {
    public bool CountThisNode;
    public BossAbility Ability;

    public int Count = 1;

    public override bool Satisfied(List<AbilityNode> history)
    {
      var nodes = history
        .Where(x => x is not PauseNode && x.IsEntry)
        .ToList();
      // Skip drops all but the last Count nodes; with fewer nodes, a negative skip keeps them all.
      // Example: Count 2, entries A, B, B and Ability B gives false.
      List<AbilityNode> lastNodes = nodes.Skip(nodes.Count - Count).Take(Count).ToList();

      return !(CountThisNode ? AllAreThisNode(lastNodes) : AllAreTheSameAbility(lastNodes));
    }

    private bool AllAreThisNode(List<AbilityNode> lastNodes) => 
      lastNodes.Count > 0 && lastNodes.All(x => x == Node);

    private bool AllAreTheSameAbility(List<AbilityNode> lastNodes) => 
      lastNodes.Count > 0 && lastNodes.All(x => x.Id == Ability);
  }
}
