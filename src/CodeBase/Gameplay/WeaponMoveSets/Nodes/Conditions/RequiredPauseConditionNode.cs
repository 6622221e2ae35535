/*
 * Durational condition reporting RequiredPauseCondition; the inherited Duration is the only data
 * it carries.
 */
using XNode;

namespace CodeBase.Gameplay.WeaponMoveSets.Nodes.Conditions
{
  [Node.CreateNodeMenu("RequiredPauseCondition")]
  [Node.NodeTint("#09254e")]
  public class RequiredPauseConditionNode : DurationalConditionNode
  {
    public override MoveNodeType NodeType => MoveNodeType.RequiredPauseCondition;
  }
}
