/*
 * Runs the gameplay states that GameplayStateFactory produces. As a Zenject ITickable, it forwards
 * each Tick to the base machine's Update. Its helpers compare a requested state type against
 * ActiveStateType.
 */
using Assets.Plugins.States;
using Zenject;

namespace Assets.CodeBase.Infrastructure.GameplayStates
{
  public class GameplayStateMachine : StateMachine<IGameplayState>, ITickable
    {

        protected override bool ExitOnDispose => false;

        public GameplayStateMachine(GameplayStateFactory stateFactory) : base(stateFactory)
        {
        }

        public void Tick()
        {
            Update();
        }

        public void EnterIfNotAlready<TState>() where TState : class, IGameplayState, IState
        {
            // The comparison is on the exact type, so re-entering the state that is already active
            // is skipped and its enter logic does not run again. An active subclass of TState does
            // not count as a match.
            if (ActiveStateType == typeof(TState)) return;
            Enter<TState>();
        }
        
        public bool InState<TState>() where TState : class, IGameplayState
        {
            return ActiveStateType == typeof(TState);
        }
    }
}
