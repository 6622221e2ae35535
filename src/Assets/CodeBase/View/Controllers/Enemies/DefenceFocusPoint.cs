/*
 * Exposes an inspector-assigned Transform, DefencePivot, on an EnemyDependant; the setter allows
 * replacing it at runtime.
 */
using CodeBase.Gameplay.BehaviourModules;
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Enemies
{
    public class DefenceFocusPoint : EnemyDependant
    {
        [SerializeField] private Transform _defencePivot;
        public Transform DefencePivot { get => _defencePivot; set => _defencePivot = value; }
    }
}
