/*
 * Opens a timed window for a fast-attack input. If the timing hint service reports a cancellation,
 * it goes straight to IdleState. Otherwise it winds the timer up with the
 * TimedFastAttackConditionNode's duration and the payload. A fast attack inside the window moves
 * to WaitingNextNodeState; if the timer expires without one, the chain ends in IdleState.
 */
using CodeBase.Gameplay.Combat.HeroAttacks.Services;
using CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract;
using CodeBase.Gameplay.WeaponMoveSets.Nodes.Conditions;
using Assets.Plugins.States;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States

{
    public class CheckTimedFastAttackInputState :
        DurationalConditionCheckState,
        IPayloadedState<MovePayload>, IExitable
    {
        private readonly IMoveSetProvider _moveSetProvider;
        private readonly IAttackInput _attackInput;
        private readonly ITimingHintService _timingHintService;
        private readonly HeroAttackStateMachine _stateMachine;
        private TimedFastAttackConditionNode _node;

        public CheckTimedFastAttackInputState
        (MoveStateTimer stateTimer, IMoveSetProvider moveSetProvider,
            IAttackInput attackInput, ITimingHintService timingHintService,
            HeroAttackStateMachine stateMachine) : base(stateTimer)
        {
            _moveSetProvider = moveSetProvider;
            _attackInput = attackInput;
            _timingHintService = timingHintService;
            _stateMachine = stateMachine;
        }

        public void Enter(MovePayload payload)
        {
            // On this early path no node is loaded, no timer is wound up and no handler is added.
            if (_timingHintService.IsCancelled)
            {
                _stateMachine.Enter<IdleState>();
                return;
            }

            // The node id must name a TimedFastAttackConditionNode, because Duration is read
            // without a null check.
            _node = _moveSetProvider
                .GetNode(payload.NodeId) as TimedFastAttackConditionNode;

            StateTimer.WindUp(_node.Duration, payload);
            _attackInput.OnFastAttackStart += FastAttackInput;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (StateTimer.IsExpired)
                _stateMachine.Enter<IdleState>();
        }

        public void Exit()
        {
            // Removing the handler here stops a late fast attack from re-entering
            // WaitingNextNodeState from another state.
            _attackInput.OnFastAttackStart -= FastAttackInput;
            _node = null;
        }

        private void FastAttackInput() =>
            _stateMachine.Enter<WaitingNextNodeState>();
    }
}
