/*
 * Maps each of the ten hero attack state types to a container resolve delegate. The base
 * StateFactory can then create states by type when the state machine enters them.
 */
using System;
using System.Collections.Generic;
using Assets.Plugins.States;
using CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract;
using Infrastructure.States;
using Zenject;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States.StateFactory
{
  public class HeroAttackStateFactory : global::Infrastructure.States.StateFactory
  {
    public HeroAttackStateFactory(DiContainer container) : base(container) { }

    /// <summary>
    /// The method groups delay resolution until a state is requested. Whether each request returns
    /// a new instance depends on the container's bindings.
    /// </summary>
    protected override Dictionary<Type, Func<IExitable>> BuildStatesRegister(DiContainer container) => 
      new()
      {
        [typeof(IdleState)] = container.Resolve<IdleState>,
        [typeof(ChargingState)] = container.Resolve<ChargingState>,
        [typeof(WaitingNextNodeState)] = container.Resolve<WaitingNextNodeState>,
        [typeof(PlayingFastMoveState)] = container.Resolve<PlayingFastMoveState>,
        [typeof(PlayingChargedMoveState)] = container.Resolve<PlayingChargedMoveState>,
        [typeof(PlayingSpecialMoveState)] = container.Resolve<PlayingSpecialMoveState>,
        [typeof(PlayingRiposteState)] = container.Resolve<PlayingRiposteState>,
        [typeof(CheckFastAttackContinuesState)] = container.Resolve<CheckFastAttackContinuesState>,
        [typeof(CheckTimedFastAttackInputState)] = container.Resolve<CheckTimedFastAttackInputState>,
        [typeof(CheckRequiredPauseConditionState)] = container.Resolve<CheckRequiredPauseConditionState>,
      };
  }
}
