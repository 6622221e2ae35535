/*
 * Hero attack state machine driven by Zenject ticks. Tick and FixedTick forward to the base Update
 * and FixedUpdate, and each state change is reported to OnStateChanged listeners after the base
 * handling.
 */
using System;
using CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract;
using CodeBase.Gameplay.Combat.HeroAttacks.States.StateFactory;
using Assets.Plugins.States;
using Zenject;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States
{
    public class HeroAttackStateMachine :
        StateMachine<IHeroAttackState>,
        ITickable, IFixedTickable
    {
        public event Action<Type, Type> OnStateChanged; 

        public HeroAttackStateMachine(HeroAttackStateFactory stateFactory) : base(stateFactory)
        {
        }

        public void Tick() => Update();

        public void FixedTick() => FixedUpdate();

        protected override void StateChanged(Type oldStateType, Type newStateType)
        {
            base.StateChanged(oldStateType, newStateType);
            OnStateChanged?.Invoke(oldStateType, newStateType);
        }

        /// <summary>
        /// Matches the exact type only, so being in a subclass of TState does not count as being in
        /// TState.
        /// </summary>
        public bool InState<TState>() where TState : class, IHeroAttackState => ActiveStateType == typeof(TState);
        public bool InState(Type stateType) => ActiveStateType == stateType;
    }
}
