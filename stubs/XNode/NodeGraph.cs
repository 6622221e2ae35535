// Working replacement of xNode (written from the calls in src/): a graph holding its nodes, linked as its data lists.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace XNode
{
    public abstract class NodeGraph : ScriptableObject
    {
        public List<Node> nodes = new List<Node>();

        public T AddNode<T>() where T : Node
        {
            return (T)AddNode(typeof(T));
        }

        // Creates the node for this graph; its ports exist and its Init has run when this returns.
        public Node AddNode(Type type)
        {
            Node.PendingGraph = this;
            var node = (Node)CreateInstance(type);
            Node.PendingGraph = null;
            node.graph = this;
            node.EnsureSetUp();
            nodes.Add(node);
            return node;
        }

        // Read from data: its nodes belong to it, and their ports are linked as they list.
        protected void OnEnable()
        {
            foreach (Node node in nodes)
                node.graph = this;
            foreach (Node node in nodes)
                node.ReadConnections();
        }
    }
}
