/*
 * Holds the data for a single attack move and reports FastMove; the charged, riposte and special
 * move nodes extend it and override NodeType.
 */
using System.Collections.Generic;
using UnityEngine;
using XNode;

namespace CodeBase.Gameplay.WeaponMoveSets.Nodes
{
  [Node.CreateNodeMenu("MoveNode")]
  [Node.NodeTint("#01579b")]
  public class MoveNode : MoveSetNode
  {
    public GameObject Prefab;
    public float Duration;
    public GameObject ImpactPrefab;
    public bool CanBlowUp;
    public override MoveNodeType NodeType => MoveNodeType.FastMove;
    public List<float> AttackPoints = new List<float>();
    public float DamageMultiplier = 1f;
  }
}
