/*
 * Move node variant that reports ChargedMove and adds a positioning setting.
 */
using XNode;

namespace CodeBase.Gameplay.WeaponMoveSets.Nodes
{
  [Node.CreateNodeMenu("ChargedMove")]
  [Node.NodeTint("#4e1609")]
  public class ChargedMoveNode : MoveNode
  {
    public MovePositioning Positioning;
    public override MoveNodeType NodeType => MoveNodeType.ChargedMove;
  }
}
