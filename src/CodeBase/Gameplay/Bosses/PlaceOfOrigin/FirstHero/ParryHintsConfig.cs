/*
 * Bakes parry hints for each entry node of SequenceGraph. It walks each entry's chain of nodes and
 * keeps a running sum of their durations. For every spawn node whose prefab carries an
 * AttackBehaviour, it stores a hint time and a world position. Positions come from spawn points
 * under the FirstHeroBehaviour found in the open scene, so BakeTimings needs that object loaded.
 */
using System.Collections.Generic;
using System.Linq;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.BehaviourModules.Common;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero {
  [CreateAssetMenu(menuName = "Greedventory/First Hero Parry Hints Config",
    fileName = "parryHintsConfig")]
  public class ParryHintsConfig : SerializedScriptableObject {
    public Dictionary<string, List<ParryHintData>> StartTimingByEntryId;
    public AbilitySequenceGraph SequenceGraph;

    public void BakeTimings() {
      StartTimingByEntryId = new Dictionary<string, List<ParryHintData>>();
      List<AbilityNode> abilityEntries =
          SequenceGraph.nodes
                       .Cast<AbilityNode>()
                       .Where(x => x.IsEntry)
                       .ToList();

      List<SpawnPoint> spawnPoints =
          FindObjectOfType<FirstHeroBehaviour>().GetComponentsInChildren<SpawnPoint>().ToList();
      foreach (AbilityNode entry in abilityEntries) {
        // Timing becomes the end time of the current node, because each node's duration is added
        // before the node is checked.
        float timing = entry.Duration;
        foreach (AbilityNode node in EnumerableChain(entry)) {
          timing += node.Duration;
          if (IsAvatarAttack(node)) {
            var spawnNode = (SpawnNode)node;
            Vector3 attackPosition =
                spawnNode.SpawnPrefab.GetComponentInChildren<AttackBehaviour>()
                         .GetComponentInChildren<Assets.CodeBase.View.Controllers.Enemies.HitImpact>()
                         .transform.position;
            // Only the first spawn point id is used, and it must match a SpawnPoint under the
            // boss.
            SpawnPoint spawnPoint = spawnPoints.Find(x => x.Id == spawnNode.SpawnPoints[0]);
            if (!StartTimingByEntryId.ContainsKey(entry.UniqueId) ||
                StartTimingByEntryId[entry.UniqueId].IsNullOrEmpty()) {
              StartTimingByEntryId[entry.UniqueId] = new List<ParryHintData>();
            }

            StartTimingByEntryId[entry.UniqueId].Add(new ParryHintData {
                Timing = timing - spawnNode.Duration + 0.15f - 0.75f,
                Position = spawnPoint.transform.TransformPoint(attackPosition),
            });
          }
        }
      }
    }

    /// <summary>
    /// Yields the nodes after entry up to, but not including, the final one: entry → A → B → final
    /// gives A and B, and entry → final gives nothing.
    /// </summary>
    private IEnumerable<AbilityNode> EnumerableChain(AbilityNode entry) {
      AbilityNode current = entry;
      while (!current.Next.IsFinal) {
        current = current.Next;
        yield return current;
      }
    }

    private bool IsAvatarAttack(AbilityNode node) {
      if (node is not SpawnNode spawnNode) return false;
      if (!spawnNode.SpawnPrefab.GetComponentInChildren<AttackBehaviour>()) return false;
      return true;
    }
  }
}
