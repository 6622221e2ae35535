/*
 * Move node that reuses every MoveNode field and only reports Riposte.
 */
using XNode;


namespace CodeBase.Gameplay.WeaponMoveSets.Nodes
{
  [Node.CreateNodeMenu("RiposteNode")]
  [Node.NodeTint("#013220")]
  public class RiposteNode : MoveNode
  {
    public override MoveNodeType NodeType => MoveNodeType.Riposte;
  }
}
