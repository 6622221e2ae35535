/*
 * Move node reporting SpecialMove that adds a positioning setting and an attack type to the base
 * move data.
 */
using UnityEngine;
using XNode;

namespace CodeBase.Gameplay.WeaponMoveSets.Nodes
{
  [Node.CreateNodeMenu("SpecialMove")]
  [Node.NodeTint("#622300")]
  public class SpecialMoveNode : MoveNode
  {
    public MovePositioning Positioning;
    public AttackType AttackType;
    public override MoveNodeType NodeType => MoveNodeType.SpecialMove;
  }
}
