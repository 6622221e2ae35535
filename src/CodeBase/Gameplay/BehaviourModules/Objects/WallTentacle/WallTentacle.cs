/*
 * Plays the tentacle's die animation through the conductor when the parent monster reports that it
 * was killed.
 */
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.View.Controllers.Enemies;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.WallTentacle
{
    public class WallTentacle : EnemyDependant
    {
        public TentacleConductor Conductor;

        /// <summary>
        /// Editor Reset pre-fills the conductor and the parent from components on this same object.
        /// </summary>
        private void Reset()
        {
            Conductor = GetComponent<TentacleConductor>();
            Parent = GetComponent<MinionController>();
        }

        protected override void OnStart()
        {
            base.OnStart();
            Parent.MonsterKilled += OnKilled;
        }

        private void OnKilled(MonsterKilledArgs killedArgs)
        {
            Conductor.Die();
        }
    }
}
