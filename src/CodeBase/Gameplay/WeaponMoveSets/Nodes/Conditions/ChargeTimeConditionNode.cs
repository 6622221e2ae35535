/*
 * Condition node carrying the needed charge time, reported as the ChargeTimeCondition node type.
 */
using XNode;

namespace CodeBase.Gameplay.WeaponMoveSets.Nodes.Conditions
{
  [Node.CreateNodeMenu("ChargeTimeCondition")]
  [Node.NodeTint("#09294e")]
  public class ChargeTimeConditionNode : ConditionNode
  {
    public float NeededChargeTime;
    public override MoveNodeType NodeType => MoveNodeType.ChargeTimeCondition;
  }
}
