/*
 * Condition that checks whether the last Count non-pause abilities in the history all belong to
 * RequiredAbilities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using UnityEngine;

namespace Gameplay.Bosses.AbilityScenarios.Conditions
{
    [Serializable]
    public class AfterAbilityCountInHistory : NodeCondition
    {
        public List<BossAbility> RequiredAbilities = new List<BossAbility>();
        public int Count = 1;

        public override bool Satisfied(List<AbilityNode> history)
        {
            // Pause nodes are dropped first, so a pause between abilities neither counts toward
            // Count nor breaks the run.
            var rawHistory = history
                .Where(x => x.Id != BossAbility.Pause)
                .ToList();

            if (rawHistory.Count < Count)
                return false;
            
            // Takes the tail of the filtered history: with 5 entries and Count 2, it skips 3 and
            // keeps the last 2.
            var target = rawHistory
                .Skip(rawHistory.Count - Count)
                .Take(Count)
                .ToList();

            // The non-empty check makes a Count of 0 or below yield false instead of the vacuous
            // true that All gives on an empty list.
            return target.Count > 0 && 
                   target.All(x => RequiredAbilities.Contains(x.Id));
        }
    }
}
