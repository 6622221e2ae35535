/*
 * Base for every node in an ability sequence graph. Nodes form a chain through one input port and
 * one output port. Previous and Next follow those connections, and entry or final status depends
 * on whether a port is connected. Subclasses decide readiness from the ability history, and each
 * node carries a string id that is unique within its graph.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    public abstract class AbilityNode : Node
    {
        /// <summary>
        /// Serialized ability id; a subclass may override Id instead of using it.
        /// </summary>
        [SerializeField] private BossAbility _id;

        [Tooltip("-1 for no duration and manual end")] public float Duration = 1f;
        public bool Disabled = false;
        
        public List<Sequences.CustomConfigs.NodeCustomData> CustomData;
        
        /// <summary>
        /// Input port whose connection is read through Previous and IsEntry.
        /// </summary>
        [FormerlySerializedAs("Previous")] [SerializeField, Input(backingValue = ShowBackingValue.Never)]
        private SequenceNode _previousNode;
        
        /// <summary>
        /// The Override connection type keeps at most one outgoing link, so Next is always a single
        /// node or null.
        /// </summary>
        [FormerlySerializedAs("Next")] [SerializeField, Output(connectionType: ConnectionType.Override, backingValue = ShowBackingValue.Never)]
        private SequenceNode _nextNode;
        
        [HideInInspector] public string UniqueId;
        
        public abstract bool IsReady(List<AbilityNode> history);
        public abstract bool AllConditionsSatisfied(List<AbilityNode> history);
        
        public virtual BossAbility Id => _id;
        /// <summary>
        /// Resolves to null when the port is unconnected or when the linked node is not an
        /// AbilityNode.
        /// </summary>
        public AbilityNode Previous => GetPort(nameof(_previousNode)).Connection?.node as AbilityNode;
        public AbilityNode Next => GetPort(nameof(_nextNode)).Connection?.node as AbilityNode;
        public bool IsEntry => !GetPort(nameof(_previousNode)).IsConnected;
        public bool IsFinal => !GetPort(nameof(_nextNode)).IsConnected;

        /// <summary>
        /// A null UniqueId gets a fresh GUID. If another node in the same graph already holds this
        /// id, this node also gets a new GUID, so ids stay unique within the graph.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            if (UniqueId == null)
                UniqueId = Guid.NewGuid().ToString();
            else if (graph.nodes.Find(n =>
            {
                if (n == this) return false;
                var other = (AbilityNode) n;
                return other != null && other.UniqueId == UniqueId;
            }) != null)
                UniqueId = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The output port returns this node itself, so the node connected downstream reads its
        /// predecessor as the value; any other port returns null.
        /// </summary>
        public override object GetValue(NodePort port)
        {
            if (port.fieldName == nameof(_nextNode))
                return this;

            return null;
        }

        /// <summary>
        /// Hook for runtime setup, empty by default; SummonNode overrides it to build its vacancy
        /// condition.
        /// </summary>
        public virtual void Initialize() { }
    }
}
