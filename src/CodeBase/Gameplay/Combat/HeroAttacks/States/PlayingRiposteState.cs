/*
 * Plays the riposte node. Enter resolves the RiposteNode, copies its attack points, winds up the
 * timer and spawns a pooled conductor at the current attack position without changing that
 * position. Each FixedUpdate creates a strong physical attack for each reached attack point until
 * the timer expires, then hands over to WaitingNextNodeState. Exit returns the conductor to the
 * pool.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Combat.HeroAttacks.Services;
using Assets.Plugins.States;
using CodeBase.Gameplay.Combat.HeroAttacks.Pools;
using CodeBase.Gameplay.Combat.HeroAttacks.Services;
using CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract;
using CodeBase.Gameplay.WeaponMoveSets.Animation;
using CodeBase.Gameplay.WeaponMoveSets.Nodes;
using Gameplay.Combat.Attacks;
using Mechanics;
using UnityEngine;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States
{
  public class PlayingRiposteState : DurationalState, IPayloadedState<MovePayload>
  {
    /// <summary>
    /// Fixed factor multiplied into every riposte hit, on top of the riposte stat and the node
    /// multiplier.
    /// </summary>
    private const float BaseAttackRiposteMultiplier = 23f;
    private readonly IMoveSetProvider _moveSetProvider;
    private readonly HeroAttackStateMachine _stateMachine;
    private readonly IMoveSetPools _pools;
    private readonly IAttackInput _attackInput;
    private MoveConductor _moveConductor;
    private RiposteNode _node;
    private List<float> _attackPoints;

    public PlayingRiposteState(
      MoveStateTimer stateTimer, 
      IMoveSetProvider moveSetProvider,
      HeroAttackStateMachine stateMachine, 
      IMoveSetPools pools, 
      IAttackInput attackInput) : base(stateTimer)
    {
      _moveSetProvider = moveSetProvider;
      _stateMachine = stateMachine;
      _pools = pools;
      _attackInput = attackInput;
    }

    public void Enter(MovePayload payload)
    {
      _node = _moveSetProvider.GetNode(payload.NodeId) as RiposteNode;
      _attackPoints = new List<float>(_node.AttackPoints);
      StateTimer.WindUp(_node.Duration, payload);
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

    private void EnterWaitingState() => _stateMachine.Enter<WaitingNextNodeState>();

    private void WatchAttackPoints()
    {
      for (int i = 0; i < _attackPoints.Count; i++)
      {
        float attackPoint = _attackPoints[i];
        // A point fires once Duration reaches it and is then removed so it cannot fire again.
        if (Duration >= attackPoint)
        {
          CreateStrongAttack(_attackInput.ActiveAttackPosition);
          _attackPoints.Remove(attackPoint);
        }
      }
    }

    private void CreateStrongAttack(Vector3 worldPos)
    {
      // E.g. calculated damage 10, RiposteDmgInc effective 1.5 and node multiplier 2 give 10 × 23
      // × 1.5 × 2 = 690.
      float dmg = Player.Get.CalculateDamage() 
        * BaseAttackRiposteMultiplier 
        * Player.Get.Stats[StatsMain.RiposteDmgInc].Effective
        * _node.DamageMultiplier;

      // Unlike the other move states, no impact prefab or on-attack status effects are added to
      // riposte hits.
      CreateAttackEntity
        .Empty()
        .WithNewId()
        .AddProducer(Player.Get)
        .AddWorldPosition(worldPos)
        .AddDamage(dmg)
        .AddElement(Element.Physical)
        .AddOrigin(DamageOrigin.StrongStrike)
        .With(x => x.isSimpleAttack = true)
        .With(x => x.isStrongAttack = true)
        .With(x => x.isPlayerAttack = true)
        .With(x => x.isBlowUpIfLethal = _node.CanBlowUp);
    }

    public void Exit()
    {
      // Despawn needs the node's prefab, so it runs before _node is cleared.
      _pools.MoveConductors.Despawn(_node.Prefab, _moveConductor);
      _moveConductor = null;
      _node = null;
    }
  }
}
