/*
 * All switching goes through ChangeState: it notes the old type, exits the active state, takes the
 * new one from the factory, stores it and calls StateChanged, and only then does Enter run, on a
 * state already marked active. Dispose exits the active state unless ExitOnDispose is overridden
 * to false, then leaves none active.
 */
using System;
using Infrastructure.States;

namespace Assets.Plugins.States
{
    /// <summary>
    /// Holds one active state of TBaseState: entering a state exits the active one, takes the new one
    /// from the factory and enters it. Update and FixedUpdate reach the active state when it wants them.
    /// </summary>
    public abstract class StateMachine<TBaseState> : IDisposable where TBaseState : class
    {
        private readonly StateFactory _stateFactory;
        private IExitable _activeState;

        protected StateMachine(StateFactory stateFactory)
        {
            _stateFactory = stateFactory;
        }

        public Type ActiveStateType => _activeState?.GetType();
        public StateInfo CurrentStateInfo => new StateInfo(_activeState);

        protected virtual bool ExitOnDispose => true;

        /// <summary>
        /// A state that enters another from inside its own Enter leaves the machine in that other
        /// one once both return.
        /// </summary>
        public void Enter<TState>() where TState : class, TBaseState, IState =>
            ChangeState<TState>().Enter();

        public void Enter<TState, TPayload>(TPayload payload) where TState : class, TBaseState, IPayloadedState<TPayload> =>
            ChangeState<TState>().Enter(payload);

        public void Update()
        {
            if (_activeState is IUpdatable updatable)
                updatable.Update();
        }

        public void FixedUpdate()
        {
            if (_activeState is IFixedUpdatable updatable)
                updatable.FixedUpdate();
        }

        public void Dispose()
        {
            if (ExitOnDispose)
                _activeState?.Exit();
            _activeState = null;
        }

        protected virtual void StateChanged(Type oldStateType, Type newStateType)
        {
        }

        private TState ChangeState<TState>() where TState : class, IExitable
        {
            Type oldStateType = ActiveStateType;
            // No same-type check: entering the active type again exits and re-enters it.
            _activeState?.Exit();

            TState state = _stateFactory.GetState<TState>();
            _activeState = state;
            // Passes the requested TState, which may differ from the runtime type ActiveStateType
            // later reports.
            StateChanged(oldStateType, typeof(TState));
            return state;
        }

        public readonly struct StateInfo
        {
            public readonly IExitable State;

            public StateInfo(IExitable state) => State = state;
        }
    }
}
