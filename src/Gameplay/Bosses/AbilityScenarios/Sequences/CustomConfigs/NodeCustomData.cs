/*
 * Abstract serializable base for the extra per-node settings held in AbilityNode.CustomData.
 */
using System;
using UnityEngine;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs
{
    [Serializable]
    public abstract class NodeCustomData
    {
    }
}
