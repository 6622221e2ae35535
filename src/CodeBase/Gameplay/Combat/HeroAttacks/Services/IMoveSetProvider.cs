/*
 * Serves the nodes of a weapon move set. Refresh takes a MoveSetConfig and nodes are looked up by
 * string id. The provider tracks the active node and the fast-sequence entry, and also exposes the
 * charging start node, the riposte node and the miss sounds.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.WeaponMoveSets;
using CodeBase.Gameplay.WeaponMoveSets.Nodes;
using UnityEngine;

namespace CodeBase.Gameplay.Combat.HeroAttacks.Services
{
    public interface IMoveSetProvider
    {
        void Refresh(MoveSetConfig config);

        MoveSetNode GetNode(string nodeId);
        ChargingNode StartChargingNode { get; }
        MoveSetNode ActiveNode { get; }
        MoveNode ActiveFastSequenceEntry { get; }
        RiposteNode RiposteNode { get; }
        List<AudioClip> MissSounds { get; }
        void SetActiveNode(MoveSetNode node);
        void Reset();
        void SetFastSequenceEntry(string nodeId);
        void ResetFastSequenceEntry();
    }
}
