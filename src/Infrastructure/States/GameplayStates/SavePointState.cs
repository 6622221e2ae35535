/*
 * Gameplay state for an open save-point window. It has no setup or teardown of its own; Escape
 * closes any open window and returns to PlayingState.
 */
using Assets.CodeBase.Infrastructure.GameplayStates;
using CodeBase.View.UI.WindowService;
using Assets.Plugins.States;
using UnityEngine;

namespace Infrastructure.States.GameplayStates
{
    public class SavePointState : IGameplayState, IState, IUpdatable
    {
        private readonly GameplayStateMachine _stateMachine;
        private readonly IWindowService _windowService;

        public SavePointState(GameplayStateMachine stateMachine, IWindowService windowService)
            => (_stateMachine, _windowService) = (stateMachine, windowService);

        public void Enter()
        {
        }

        public void Exit()
        {
        }

        public void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                OnClose();
            }
        }

        private void OnClose()
        {
            // The window is closed before the transition, so PlayingState starts with no window
            // showing.
            _windowService.CloseAny();
            _stateMachine.Enter<PlayingState>();
        }
    }
}
