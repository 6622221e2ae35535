/*
 * Enforces a pause before the next move. On entry it winds the shared timer up with the
 * RequiredPauseConditionNode's duration and the payload. Each fixed step moves to
 * WaitingNextNodeState once the timer expires. Any fast-attack or charge input during the pause
 * cancels the chain back to IdleState.
 */
using CodeBase.Gameplay.Combat.HeroAttacks.Services;
using CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract;
using CodeBase.Gameplay.WeaponMoveSets.Nodes.Conditions;
using Assets.Plugins.States;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States
{
    public class CheckRequiredPauseConditionState :
        DurationalConditionCheckState,
        IPayloadedState<MovePayload>, IExitable
    {
        private readonly IMoveSetProvider _moveSetProvider;
        private readonly IAttackInput _attackInput;
        private readonly HeroAttackStateMachine _stateMachine;
        private RequiredPauseConditionNode _node;

        public CheckRequiredPauseConditionState
        (MoveStateTimer stateTimer, IMoveSetProvider moveSetProvider,
            IAttackInput attackInput, HeroAttackStateMachine stateMachine) : base(stateTimer)
        {
            _moveSetProvider = moveSetProvider;
            _attackInput = attackInput;
            _stateMachine = stateMachine;
        }

        public void Enter(MovePayload payload)
        {
            // The node id must name a RequiredPauseConditionNode, because Duration is read without
            // a null check.
            _node = _moveSetProvider.GetNode(payload.NodeId) as RequiredPauseConditionNode;

            StateTimer.WindUp(_node.Duration, payload);
            // Both handlers are removed in Exit, so input that arrives in later states does not
            // reach this state.
            _attackInput.OnFastAttackStart += DiscardOnAttackInput;
            _attackInput.OnCharging += DiscardOnAttackInput;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (StateTimer.IsExpired)
                _stateMachine.Enter<WaitingNextNodeState>();
        }


        public void Exit()
        {
            _attackInput.OnCharging -= DiscardOnAttackInput;
            _attackInput.OnFastAttackStart -= DiscardOnAttackInput;
            _node = null;
        }

        private void DiscardOnAttackInput()
        {
            _stateMachine.Enter<IdleState>();
        }
    }
}
