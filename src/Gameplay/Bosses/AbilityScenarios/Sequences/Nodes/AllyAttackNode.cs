/*
 * Sequence node for an ally attack, holding the target allies, an index, effects and projectile
 * settings. A deserialization step moves a single-ally value into the Allies list.
 */
using System;
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using CodeBase.Gameplay.Bosses.Common.Summon;
using Gameplay.EffectProcessing;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Sirenix.Utilities;
using UnityEngine;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("AllyAttackNode"), Node.NodeTint("#4e3609")]
    public class AllyAttackNode : SequenceNode
    {
        public override BossAbility Id => BossAbility.AllyAttack;
        [HideInInspector] public AllyPosition Ally; // left for backwards compatibility
        public List<AllyPosition> Allies;
        public int Index;
        /// <summary>
        /// Unity's serializer skips this list, and the Odin serializer stores it instead.
        /// </summary>
        [NonSerialized, OdinSerialize] public List<EffectDescription> Effects;
        public AttackProjectileParams Projectile;

        /// <summary>
        /// If Allies is null or empty and Ally is set, Allies becomes a one-item list holding Ally;
        /// an Allies list that already has items is left unchanged.
        /// </summary>
        protected override void OnAfterDeserialize()
        {
            if (Allies.IsNullOrEmpty() && Ally != AllyPosition.None)
                Allies = new List<AllyPosition> { Ally };
        }
    }
}
