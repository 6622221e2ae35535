/*
 * Decides after a fast attack whether the combo goes on. It falls back to IdleState only when the
 * player is not attacking, the active node is not final and that node's next node is of type
 * Empty. In every other case it moves to WaitingNextNodeState.
 */
using CodeBase.Gameplay.Combat.HeroAttacks.Services;
using CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract;
using CodeBase.Gameplay.WeaponMoveSets.Nodes.Conditions;
using Assets.CodeBase.Gameplay;
using Assets.Plugins.States;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States
{
    public class CheckFastAttackContinuesState :
        IHeroAttackState,  IState
    {
        private readonly IMoveSetProvider _moveSetProvider;
        private readonly HeroAttackStateMachine _stateMachine;
        private float _duration;
        private RequiredPauseConditionNode _node;
        private readonly Player _player;

        public CheckFastAttackContinuesState(IMoveSetProvider moveSetProvider, HeroAttackStateMachine stateMachine)
        {
            _moveSetProvider = moveSetProvider;
            _stateMachine = stateMachine;
            // The player is fetched once at construction, and later Enter calls use that same
            // instance.
            _player = Player.Get;
        }

        public void Enter()
        {
            var lastNode = _moveSetProvider.ActiveNode;

            if (_player.Attacking == false && lastNode.IsFinal == false && lastNode.Next.NodeType == WeaponMoveSets.Nodes.MoveNodeType.Empty)
            {
                _stateMachine.Enter<IdleState>();
                return;
            }

            _stateMachine.Enter<WaitingNextNodeState>();
        }

        public void Exit() { }
    }
}
