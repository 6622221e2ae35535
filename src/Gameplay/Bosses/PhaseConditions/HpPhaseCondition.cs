/*
 * HP threshold for a boss phase: Satisfied holds at or below it, so 0.5 passes and 0.51 fails.
 */
using System;
using UnityEngine;

namespace Gameplay.Bosses.PhaseConditions
{
    [Serializable]
    public class HpPhaseCondition
    {
        public BossPhase Phase;

        [Range(0f, 1f)]
        public float HpThreshold = 0.5f;

        public bool Satisfied(float bossHpPercentage) => bossHpPercentage <= HpThreshold;
    }
}
