/*
 * Durational condition for timed fast attacks, adding a timing hint offset that starts at the
 * public 0.25 default constant.
 */
using UnityEngine;
using XNode;

namespace CodeBase.Gameplay.WeaponMoveSets.Nodes.Conditions
{
  [Node.CreateNodeMenu("TimedFastAttackCondition")]
  [Node.NodeTint("#09294e")]
  public class TimedFastAttackConditionNode : DurationalConditionNode
  {
    public const float DefaultTimingHintOffset = 0.25f;
    public override MoveNodeType NodeType => MoveNodeType.TimedFastAttackCondition;
    public float TimingHintOffset = DefaultTimingHintOffset;
  }
}
