/*
 * Rest state of the attack chain. Entering it resets the move set provider, the attack input and
 * the timing hint service, so a chain that ends or is cancelled starts the next one from clean
 * state.
 */
using CodeBase.Gameplay.Combat.HeroAttacks.Services;
using CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract;
using Assets.Plugins.States;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States
{
    public class IdleState:
        IHeroAttackState, IState
    {
        private readonly IMoveSetProvider _moveSetProvider;
        private readonly IAttackInput _attackInput;
        private readonly ITimingHintService _timingHintService;

        public IdleState(IMoveSetProvider moveSetProvider, IAttackInput attackInput,
            ITimingHintService timingHintService)
        {
            _moveSetProvider = moveSetProvider;
            _attackInput = attackInput;
            _timingHintService = timingHintService;
        }

        public void Enter()
        {
            _moveSetProvider.Reset();
            _attackInput.Reset();
            _timingHintService.Reset();
        }

        public void Exit(){}
    }
}
