/*
 * Base for every move graph node. It gives each node a string Id and links nodes into a chain
 * through one input port and one output port. Init assigns a new GUID when the Id is null or
 * already used by another node in the same graph. Previous, Next, IsEntry and IsFinal read the
 * chain from the port connections.
 */
using System;
using UnityEngine;
using XNode;

namespace CodeBase.Gameplay.WeaponMoveSets.Nodes
{
  [Node.NodeWidth(350)]
  [Node.NodeTint(0.25f, 0, 0.3f)]
  public abstract class MoveSetNode : Node
  {
    public string Id;

    [Node.Input(backingValue = ShowBackingValue.Never)]
    [SerializeField] private MoveSetNode _previousNode;

    /// <summary>
    /// The Override connection type replaces an existing outgoing link, so a node has at most one
    /// Next.
    /// </summary>
    [Node.Output(backingValue = ShowBackingValue.Never, connectionType = ConnectionType.Override)]
    [SerializeField] private MoveSetNode _nextNode;

    protected override void Init()
    {
      if (Id == null)
      {
        Id = Guid.NewGuid().ToString();
        return;
      }


      Node existing = graph.nodes.Find(n =>
      {
        if (n == this)
        {
          return false;
        }

        MoveSetNode moveSetNode = (MoveSetNode)n;
        return moveSetNode != null && moveSetNode.Id == Id;
      });
      
      if (existing != null)
      {
        Id = Guid.NewGuid().ToString();
      }
    }
    
    public MoveSetNode Previous =>
      GetPort(nameof(_previousNode)).Connection?.node as MoveSetNode;

    public MoveSetNode Next => 
      GetPort(nameof(_nextNode)).Connection?.node as MoveSetNode;

    public bool IsEntry => 
      GetPort(nameof(_previousNode)).IsConnected == false;

    public bool IsFinal =>
      GetPort(nameof(_nextNode)).IsConnected == false;


    /// <summary>
    /// Only the output port yields a value, the node itself, so a connected input sees its
    /// predecessor.
    /// </summary>
    public override object GetValue(NodePort port) => 
      port.fieldName == nameof(_nextNode) ? this : null;

    public abstract MoveNodeType NodeType { get; }
  }
}
