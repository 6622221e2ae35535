using UnityEngine;

namespace CodeBase.Gameplay.Bosses.Common.Summon
{
    /// <summary>
    /// Marks a spot where a boss summons an ally: the ally slot it fills, its facing and the sorting
    /// layer the summon and its fx are drawn on.
    /// </summary>
    public class SummonPoint : MonoBehaviour
    {
        public AllyPosition Ally;
        public bool Turned;
        public string SortingLayer;
    }
}
