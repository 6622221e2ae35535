// Working replacement of xNode (written from the calls in src/): nodes with ports made from their [Input]/[Output] fields,
// linked as the serialized graph lists them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace XNode
{
    public abstract class Node : ScriptableObject
    {
        // The graph that AddNode is creating this node for, picked up in OnEnable.
        internal static NodeGraph PendingGraph;

        public NodeGraph graph;

        // The serialized ports: each lists its connections by node (its place in the graph's nodes) and field name.
        [SerializeField] private List<SerializedPort> ports = new List<SerializedPort>();

        private Dictionary<string, NodePort> _ports;

        public enum ShowBackingValue
        {
            Never,
            Unconnected,
            Always
        }

        public enum ConnectionType
        {
            Multiple,
            Override
        }

        public NodePort GetPort(string fieldName)
        {
            EnsureSetUp();
            _ports.TryGetValue(fieldName, out NodePort port);
            return port;
        }

        // The value an output port hands to what it is connected to.
        public virtual object GetValue(NodePort port)
        {
            Debug.LogWarning("No GetValue(NodePort port) override defined for " + GetType());
            return null;
        }

        protected virtual void Init()
        {
        }

        protected virtual void OnAfterDeserialize()
        {
        }

        protected void OnEnable()
        {
            if (PendingGraph != null)
                graph = PendingGraph;
            PendingGraph = null;
            EnsureSetUp();
        }

        internal void EnsureSetUp()
        {
            if (_ports != null)
                return;

            _ports = new Dictionary<string, NodePort>();
            for (Type type = GetType(); type != null && type != typeof(Node); type = type.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (FieldInfo field in type.GetFields(flags))
                {
                    var input = field.GetCustomAttribute<InputAttribute>();
                    var output = field.GetCustomAttribute<OutputAttribute>();
                    if (input != null)
                        _ports[field.Name] = new NodePort(field.Name, field.FieldType, true, input.connectionType, this);
                    else if (output != null)
                        _ports[field.Name] = new NodePort(field.Name, field.FieldType, false, output.connectionType, this);
                }
            }

            Init();
        }

        // Makes the links its serialized ports list, once the graph holds all its nodes.
        internal void ReadConnections()
        {
            foreach (SerializedPort port in ports)
                foreach (PortConnection connection in port.connections)
                    GetPort(port._fieldName).Connect(graph.nodes[connection.node].GetPort(connection.fieldName));
        }

        [Serializable]
        private class SerializedPort
        {
            public string _fieldName;
            public List<PortConnection> connections = new List<PortConnection>();
        }

        [Serializable]
        private class PortConnection
        {
            public int node;
            public string fieldName;
        }

        [AttributeUsage(AttributeTargets.Field)]
        public class InputAttribute : Attribute
        {
            public ShowBackingValue backingValue;
            public ConnectionType connectionType;

            public InputAttribute(ShowBackingValue backingValue = ShowBackingValue.Unconnected, ConnectionType connectionType = ConnectionType.Multiple)
            {
                this.backingValue = backingValue;
                this.connectionType = connectionType;
            }
        }

        [AttributeUsage(AttributeTargets.Field)]
        public class OutputAttribute : Attribute
        {
            public ShowBackingValue backingValue;
            public ConnectionType connectionType;

            public OutputAttribute(ShowBackingValue backingValue = ShowBackingValue.Never, ConnectionType connectionType = ConnectionType.Multiple)
            {
                this.backingValue = backingValue;
                this.connectionType = connectionType;
            }
        }

        [AttributeUsage(AttributeTargets.Class)]
        public class CreateNodeMenuAttribute : Attribute
        {
            public string menuName;

            public CreateNodeMenuAttribute(string menuName)
            {
                this.menuName = menuName;
            }
        }

        [AttributeUsage(AttributeTargets.Class)]
        public class NodeTintAttribute : Attribute
        {
            public float r;
            public float g;
            public float b;
            public string hex;

            public NodeTintAttribute(float r, float g, float b)
            {
                this.r = r;
                this.g = g;
                this.b = b;
            }

            public NodeTintAttribute(string hex)
            {
                this.hex = hex;
            }
        }

        [AttributeUsage(AttributeTargets.Class)]
        public class NodeWidthAttribute : Attribute
        {
            public int width;

            public NodeWidthAttribute(int width)
            {
                this.width = width;
            }
        }
    }

    public class NodePort
    {
        private readonly List<NodePort> _connections = new List<NodePort>();
        private readonly bool _isInput;
        private readonly Node.ConnectionType _connectionType;

        internal NodePort(string fieldName, Type valueType, bool isInput, Node.ConnectionType connectionType, Node node)
        {
            this.fieldName = fieldName;
            ValueType = valueType;
            _isInput = isInput;
            _connectionType = connectionType;
            this.node = node;
        }

        public string fieldName { get; }
        public Node node { get; }
        public Type ValueType { get; }
        public bool IsConnected => _connections.Count > 0;

        // The first port this one is connected to, or null.
        public NodePort Connection => _connections.Count > 0 ? _connections[0] : null;

        // Links an output to an input (either way round); an Override port first drops its old links.
        public void Connect(NodePort port)
        {
            if (port == null || port == this || _connections.Contains(port))
                return;
            // Two ports of the same direction throw here. xNode instead logs a warning and
            // returns, leaving both ports unchanged, and it also warns on the null, self and
            // already-linked cases that this stub skips silently.
            if (port._isInput == _isInput)
                throw new InvalidOperationException("Cannot connect two " + (_isInput ? "input" : "output") + " ports");

            if (_connectionType == Node.ConnectionType.Override)
                ClearConnections();
            if (port._connectionType == Node.ConnectionType.Override)
                port.ClearConnections();

            _connections.Add(port);
            port._connections.Add(this);
        }

        public void ClearConnections()
        {
            foreach (NodePort other in _connections.ToArray())
                other._connections.Remove(this);
            _connections.Clear();
        }
    }
}
