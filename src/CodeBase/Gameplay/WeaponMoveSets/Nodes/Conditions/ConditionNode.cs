/*
 * Abstract base for condition nodes in the move graph, sharing one tint.
 */
using XNode;

namespace CodeBase.Gameplay.WeaponMoveSets.Nodes.Conditions
{
  [Node.CreateNodeMenu("Condition")]
  [Node.NodeTint("#09294e")]
  public abstract class ConditionNode : MoveSetNode
  {
  }
}
