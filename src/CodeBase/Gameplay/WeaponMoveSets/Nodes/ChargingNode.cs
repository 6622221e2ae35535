/*
 * Graph node for the charging phase: a prefab, the needed duration, and a charged hint offset
 * defaulting to 0.2.
 */
using UnityEngine;
using XNode;


namespace CodeBase.Gameplay.WeaponMoveSets.Nodes
{
  [Node.CreateNodeMenu("Charging")]
  [Node.NodeTint("#2e1609")]
  public class ChargingNode : MoveSetNode
  {
    public GameObject Prefab;
    public float NeededDuration;
    public float ChargedHintOffset = 0.2f;
    public override MoveNodeType NodeType => MoveNodeType.Charging;
  }
}
