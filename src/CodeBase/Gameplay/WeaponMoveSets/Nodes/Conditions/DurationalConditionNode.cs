/*
 * Abstract condition base that adds a Duration for the conditions built on it.
 */
using XNode;

namespace CodeBase.Gameplay.WeaponMoveSets.Nodes.Conditions
{
  [Node.CreateNodeMenu("Durational Condition")]
  [Node.NodeTint("#09294e")]
  public abstract class DurationalConditionNode : ConditionNode
  {
    public float Duration;
  }
}
