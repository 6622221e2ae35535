/*
 * Plays a special move node, whose attacks count as strong or fast depending on the node's attack
 * type. Enter resolves the SpecialMoveNode, winds up the timer and copies its attack points. It
 * optionally moves the attack position to the cursor, plays miss sounds when available, and spawns
 * a pooled conductor at the resulting position. Each FixedUpdate fires an attack for each reached
 * attack point until expiry, then enters WaitingNextNodeState. Exit returns the conductor to the
 * pool.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Combat.HeroAttacks.Services;
using Assets.CodeBase.Sound;
using Assets.Plugins.States;
using CodeBase.Gameplay.Combat.HeroAttacks.Pools;
using CodeBase.Gameplay.Combat.HeroAttacks.Services;
using CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract;
using CodeBase.Gameplay.WeaponMoveSets;
using CodeBase.Gameplay.WeaponMoveSets.Animation;
using CodeBase.Gameplay.WeaponMoveSets.Nodes;
using Gameplay.Combat.Attacks;
using Mechanics;
using UnityEngine;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States
{
  public class PlayingSpecialMoveState : DurationalState, IPayloadedState<MovePayload>
  {
    private readonly IMoveSetProvider _moveSetProvider;
    private readonly HeroAttackStateMachine _stateMachine;
    private readonly IMoveSetPools _pools;
    private readonly IAttackInput _attackInput;
    private MoveConductor _moveConductor;
    private SpecialMoveNode _node;
    private List<float> _attackPoints;
    private bool _hintPlayed;
    private readonly ISoundService _soundDirector;

    public PlayingSpecialMoveState(MoveStateTimer stateTimer, IMoveSetProvider moveSetProvider,
      HeroAttackStateMachine stateMachine, IMoveSetPools pools, IAttackInput attackInput, ISoundService soundDirector) : base(stateTimer)
    {
      _soundDirector = soundDirector;
      _moveSetProvider = moveSetProvider;
      _stateMachine = stateMachine;
      _pools = pools;
      _attackInput = attackInput;
    }

    public void Enter(MovePayload payload)
    {
      _node = _moveSetProvider.GetNode(payload.NodeId) as SpecialMoveNode;
      StateTimer.WindUp(_node.Duration, payload);
      _attackPoints = new List<float>(_node.AttackPoints);

      // The position has to be set before the conductor spawns below, since the conductor is
      // placed at ActiveAttackPosition.
      if (_node.Positioning == MovePositioning.CursorPos)
      {
        _attackInput.SetCursorPositionAsAttackPosition();
      }

      // The miss sound plays on entry, whether or not any attack point is later reached.
      if(_moveSetProvider.MissSounds.IsNullOrEmpty() == false)
        _soundDirector.PlayMiss(_moveSetProvider.MissSounds);

      _moveConductor = _pools.MoveConductors.Spawn(_node.Prefab, _attackInput.ActiveAttackPosition);
    }

    public override void FixedUpdate()
    {
      base.FixedUpdate();

      if (StateTimer.IsExpired)
      {
        EnterWaitingState();
        return;
      }

      WatchAttackPoints();
    }

    private void WatchAttackPoints()
    {
      // Reached points fire and are removed, e.g. [0.3, 0.6] at Duration 0.3 fires once and leaves
      // [0.6].
      for (int i = 0; i < _attackPoints.Count; i++)
      {
        float attackPoint = _attackPoints[i];
        if (Duration >= attackPoint)
        {
          CreateAttack(_attackInput.ActiveAttackPosition);
          _attackPoints.Remove(attackPoint);
        }
      }
    }

    private void CreateAttack(Vector3 worldPos)
    {
      // Origin and the strong flag follow AttackType: Strong gives StrongStrike and isStrongAttack
      // true, and any other type counts as FastStrike; damage is the node multiplier times
      // calculated damage.
      CreateAttackEntity
        .Empty()
        .WithNewId()
        .AddProducer(Player.Get)
        .AddWorldPosition(worldPos)
        .AddDamage(_node.DamageMultiplier * Player.Get.CalculateDamage())
        .AddElement(Element.Physical)
        .AddOrigin(_node.AttackType == AttackType.Strong
          ? DamageOrigin.StrongStrike
          : DamageOrigin.FastStrike)
        .Do(x => x.AddImpactPrefab(_node.ImpactPrefab), _node.ImpactPrefab != null)
        .With(x => x.isSimpleAttack = true)
        .With(x => x.isStrongAttack = _node.AttackType == AttackType.Strong)
        .With(x => x.isPlayerAttack = true)
        .With(x => x.isBlowUpIfLethal = _node.CanBlowUp);
    }

    private void EnterWaitingState() => _stateMachine.Enter<WaitingNextNodeState>();

    public void Exit()
    {
      // Despawn is keyed by the node's prefab, so it must precede clearing _node.
      _pools.MoveConductors.Despawn(_node.Prefab, _moveConductor);
      _moveConductor = null;
      _node = null;
    }
  }
}
