/*
 * Lets the boss fire during a dialog. Shoot lifts the conductor's dialog state and fires
 * ShootBehaviour, and a one-time StateEntered handler restores the dialog state once the conductor
 * is in Attack.
 */
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.View.Controllers;
using Gameplay.Bosses.FishermenTown.Tormentress;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress
{
    public class ShootDialogBehaviour : BehaviourModule
    {
        public ShootBehaviour ShootBehaviour;

        /// <summary>
        /// Drops the handler in case Attack was never entered; removing a handler that is already
        /// gone does nothing.
        /// </summary>
        public void Cleanup(int forAbilityIndex)
        {
            Parent.Conductor.StateEntered -= CheckShootingStarted;
        }

        public void Shoot()
        {
            var conductor = Parent.Conductor;
            
            conductor.SetInDialog(false);
            
            conductor.StateEntered += CheckShootingStarted;
            
            ShootBehaviour.Shoot();
        }

        private void CheckShootingStarted(global::Mechanics.EnemyState obj)
        {
            var conductor = Parent.Conductor;
            
            if (conductor.IsInState(global::Mechanics.EnemyState.Attack))
            {
                conductor.SetInDialog(true);
                
                conductor.StateEntered -= CheckShootingStarted;
            }
        }
    }
}
