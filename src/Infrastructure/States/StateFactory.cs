using System;
using System.Collections.Generic;
using Assets.Plugins.States;
using Zenject;

namespace Infrastructure.States
{
    /// <summary>
    /// Gives the state machines their states: each subclass registers how a state type is made.
    /// </summary>
    public abstract class StateFactory
    {
        private readonly Dictionary<Type, Func<IExitable>> _register;

        protected StateFactory(DiContainer container)
        {
            _register = BuildStatesRegister(container);
        }

        protected abstract Dictionary<Type, Func<IExitable>> BuildStatesRegister(DiContainer container);

        public TState GetState<TState>() where TState : class, IExitable =>
            _register[typeof(TState)]() as TState;
    }
}
