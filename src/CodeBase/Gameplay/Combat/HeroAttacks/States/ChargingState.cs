/*
 * Runs a charged attack node. On entry it looks up the ChargingNode, spawns the node's move
 * conductor from the pool at the cursor, resets the shared timer and subscribes to the charge
 * release. Each fixed step moves the conductor with the cursor and, at most once per entry, plays
 * a cursor hint when the remaining charge time falls within the node's hint offset. On release,
 * the chain either goes on to WaitingNextNodeState or the conductor is interrupted and the state
 * falls back to IdleState. Exit unsubscribes and returns the conductor to the pool, either at once
 * or after its interrupt fade.
 */
using CodeBase.Common.Extensions;
using CodeBase.Gameplay.Combat.HeroAttacks.Pools;
using CodeBase.Gameplay.Combat.HeroAttacks.Services;
using CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract;
using CodeBase.Gameplay.WeaponMoveSets.Animation;
using CodeBase.Gameplay.WeaponMoveSets.Nodes;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.UI;
using Assets.Plugins.States;
using Common;
using UnityEngine;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States
{

    public class ChargingState :
        DurationalState,
        IPayloadedState<string>, IExitable
    {
        private readonly HeroAttackStateMachine _stateMachine;
        private readonly IAttackInput _attackInput;
        private readonly ICursor _cursor;
        private readonly Battle _battle;

        private MoveConductor _moveConductor;
        private readonly IMoveSetProvider _moveSetProvider;
        private ChargingNode _node;
        private bool _hintPlayed;
        private readonly IMoveSetPools _pools;

        public ChargingState
        (MoveStateTimer stateTimer, IMoveSetProvider moveSetProvider,
            HeroAttackStateMachine stateMachine, IAttackInput attackInput,
            IMoveSetPools pools, Assets.CodeBase.View.UI.Cursor cursor, Battle battle) : base(stateTimer)
        {
            _moveSetProvider = moveSetProvider;
            _stateMachine = stateMachine;
            _attackInput = attackInput;
            _cursor = cursor;
            _pools = pools;
            _battle = battle;
        }

        public void Enter(string nodeId)
        {
            // The node id must name a ChargingNode, because its Prefab is read on the next line
            // without a null check.
            _node = _moveSetProvider.GetNode(nodeId) as ChargingNode;

            _moveConductor = _pools.MoveConductors.Spawn(_node.Prefab, _attackInput.CursorWorldPosition);
            // Reset on each entry so the hint can play once for every charge.
            _hintPlayed = false;
            StateTimer.Reset();
            _attackInput.OnChargeReleased += OnChargeReleased;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            AnimationFollowCursor();
            NotifyFullyCharged();
        }

        private void AnimationFollowCursor()
        {
            if (_moveConductor)
                _moveConductor.transform.position = _attackInput.CursorWorldPosition;
        }

        private void OnChargeReleased()
        {
            // The chain goes on only if the charge was held at least NeededDuration, the node is
            // not final and the battle still allows hits. For example, with NeededDuration 1.0, a
            // release at 0.8 interrupts and returns to idle.
            if (StateTimer.Duration >= _node.NeededDuration
                && _node.IsFinal == false && _battle.HitsAvailable())
            {
                // The attack position and the riposte flag are set before the transition, so the
                // next state can read them.
                _attackInput.SetCursorPositionAsAttackPosition();
                _attackInput.CheckForRiposteForNextMove = true;
                _stateMachine.Enter<WaitingNextNodeState>();
            }
            else
            {
                // Interrupting marks the conductor, and DisposeConductor then despawns it after a
                // delay instead of at once.
                _moveConductor.Interrupt();
                _stateMachine.Enter<IdleState>();
            }
        }

        private void NotifyFullyCharged()
        {
            if (_hintPlayed)
                return;

            // Fires once the remaining time is within the offset. For example, with NeededDuration
            // 1.5 and ChargedHintOffset 0.3, the hint plays as soon as Duration reaches 1.2.
            if (_node.NeededDuration - StateTimer.Duration <= _node.ChargedHintOffset)
            {
                _hintPlayed = true;
                _cursor.PlayChargeHint();
            }
        }

        public void Exit()
        {
            _attackInput.OnChargeReleased -= OnChargeReleased;
            DisposeConductor();

            // Cleared only after DisposeConductor, because that method reads both fields.
            _moveConductor = null;
            _node = null;
        }

        private void DisposeConductor()
        {
            if (_moveConductor.Interrupted == false) // if interrupted is dispose with delay
                _pools.MoveConductors.Despawn(_node.Prefab, _moveConductor);
            else
            {
                // Local copies are needed because Exit nulls the fields before the delayed
                // callback runs.
                MoveConductor conductor = _moveConductor;
                GameObject prefab = _node.Prefab;

                Delay.WithCoroutineFor(conductor.InterruptFadeTime,
                    conductor, () =>
                    {
                        // Skips the despawn if the conductor or the prefab was destroyed during
                        // the fade.
                        if (conductor && prefab)
                            _pools.MoveConductors.Despawn(prefab, conductor);
                    });
            }
        }
    }
}
