/*
 * Decides what follows a finished move; the charged, special and riposte states enter it when
 * their timers expire. Enter first checks for a pending riposte, and if the attack position hits a
 * staggered enemy it switches the move set to the riposte node. Otherwise a final active node ends
 * the chain in IdleState. Any other node advances to its Next, and the state matching that node's
 * type is entered. Payloads carry a timing hint when the node after it is a timed fast attack
 * condition.
 */
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Combat.HeroAttacks.Services;
using Assets.Plugins.States;
using CodeBase.Gameplay.Combat.HeroAttacks.Services;
using CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract;
using CodeBase.Gameplay.WeaponMoveSets.Nodes;
using CodeBase.Gameplay.WeaponMoveSets.Nodes.Conditions;
using Gameplay.Combat.Attacks;
using Infrastructure.Injection.Systems;
using UnityEngine;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States
{
  public class WaitingNextNodeState : IHeroAttackState, IState
  {
    private readonly IMoveSetProvider _moveSetProvider;
    private readonly IAttackInput _attackInput;
    private readonly HeroAttackStateMachine _stateMachine;
    private readonly StaggeredTargetEvaluationSystem _staggeredTargetEvaluationSystem;

    public WaitingNextNodeState(
      IMoveSetProvider moveSetProvider,
      IAttackInput attackInput,
      HeroAttackStateMachine stateMachine, 
      ISystemFactory systemFactory)
    {
      _moveSetProvider = moveSetProvider;
      _attackInput = attackInput;
      _stateMachine = stateMachine;
      
      // The staggered-target system is created once per state instance through the factory and
      // reused on every Enter.
      _staggeredTargetEvaluationSystem = systemFactory.Create<StaggeredTargetEvaluationSystem>();
    }

    public void Enter()
    {
      // The riposte request is consumed here: it is cleared only when no staggered enemy is under
      // the attack position.
      if (_attackInput.CheckForRiposteForNextMove)
      {
        if (TargetingStaggeredEnemy())
        {
          _moveSetProvider.SetActiveNode(_moveSetProvider.RiposteNode);
          _stateMachine.Enter<PlayingRiposteState, MovePayload>(MovePayload.FromNodeId(_moveSetProvider.RiposteNode.Id));
          return;
        }
        
        _attackInput.CheckForRiposteForNextMove = false;
      }
      
      // A final node ends the chain, so Next is never read on it.
      if (_moveSetProvider.ActiveNode.IsFinal)
      {
        _stateMachine.Enter<IdleState>();
        return;
      }

      ProcessNextNode();
    }

    private void ProcessNextNode()
    {
      // The active node is advanced before entering the next state, because the entered states and
      // later Enter calls read ActiveNode.
      _moveSetProvider.SetActiveNode(_moveSetProvider.ActiveNode.Next);
      MoveSetNode newActiveNode = _moveSetProvider.ActiveNode;

      switch (newActiveNode.NodeType)
      {
        case MoveNodeType.FastMove:
          _stateMachine.Enter<PlayingFastMoveState, MovePayload>(MovePayload.FromNodeId(newActiveNode.Id));
          break;
        case MoveNodeType.ChargedMove:
          _stateMachine.Enter<PlayingChargedMoveState, MovePayload>(new MovePayload(newActiveNode.Id, GetTimingHintInfo(newActiveNode)));
          break;
        case MoveNodeType.SpecialMove:
          _stateMachine.Enter<PlayingSpecialMoveState, MovePayload>(new MovePayload(newActiveNode.Id, GetTimingHintInfo(newActiveNode)));
          break;
        case MoveNodeType.TimedFastAttackCondition:
          _stateMachine.Enter<CheckTimedFastAttackInputState, MovePayload>(new MovePayload(newActiveNode.Id, GetTimingHintInfo(newActiveNode)));
          break;
        case MoveNodeType.RequiredPauseCondition:
          _stateMachine.Enter<CheckRequiredPauseConditionState, MovePayload>(new MovePayload(newActiveNode.Id, GetTimingHintInfo(newActiveNode)));
          break;
        // These node types start no state from here.
        case MoveNodeType.Charging:
        case MoveNodeType.ChargeTimeCondition:
        case MoveNodeType.Riposte:
          break;
      }
    }

    private bool TargetingStaggeredEnemy() => 
      _staggeredTargetEvaluationSystem.Evaluate(_attackInput.ActiveAttackPosition);

    /// <summary>
    /// A hint is needed only when the node after this one is a TimedFastAttackCondition; its
    /// TimingHintOffset becomes the hint's offset.
    /// </summary>
    private TimingHintInfo GetTimingHintInfo(MoveSetNode newActiveNode)
    {
      if (newActiveNode.IsFinal) 
        return TimingHintInfo.NotNeeded();
      
      if (newActiveNode.Next.NodeType == MoveNodeType.TimedFastAttackCondition)
        return TimingHintInfo.NeededWithOffset(((TimedFastAttackConditionNode) newActiveNode.Next).TimingHintOffset);

      return TimingHintInfo.NotNeeded();
    }

    public void Exit()
    {
    }
  }
}
