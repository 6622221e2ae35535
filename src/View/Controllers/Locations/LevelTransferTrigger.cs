/*
 * Starts a level transfer by entering BlackoutState with Level when the player's trigger collider
 * enters this object's 2D trigger. With DeactivatesWhenTriggered set it fires only once. The
 * object is deactivated and, if a SaveObjectActiveState component exists, its state is pushed to
 * progress. _activated then blocks any later entry.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using Gameplay.BehaviourModules;
using Infrastructure.States;
using Infrastructure.States.GameStates;
using Infrastructure.States.GameStates.ExtraPaylodLoading;
using UnityEngine;
using Zenject;

namespace View.Controllers.Locations
{
    public class LevelTransferTrigger : ControllerBase
    {
        public string Level;
        public bool DeactivatesWhenTriggered = false;
        
        private GameStateMachine _gameStateMachine;
        /// <summary>
        /// Only set when DeactivatesWhenTriggered is on; without it, every qualifying entry starts
        /// a new transfer.
        /// </summary>
        private bool _activated;
        
        [Inject]
        private void Construct(GameStateMachine gameStateMachine) =>
            _gameStateMachine = gameStateMachine;

        public void OnTriggerEnter2D(Collider2D collision)
        {
            if (_activated)
                return;
            
            // Non-player colliders are ignored only while the object is active;
            // otherwise any collider starts the transfer.
            if (gameObject.activeSelf && !PlayerEntered(collision))
                return;

            if (DeactivatesWhenTriggered)
            {
                gameObject.SetActive(false);
                // The save component is optional; forcing the update records the deactivation
                // before the transfer begins.
                GetComponent<SaveObjectActiveState>()?.ForceUpdateProgress();
                _activated = true;
            }
                
            _gameStateMachine.Enter<BlackoutState, LoadSceneConfig>(Level);
        }

        private static bool PlayerEntered(Collider2D collision) =>
            collision.IsOfLayer("PlayerTrigger");
    }
}
