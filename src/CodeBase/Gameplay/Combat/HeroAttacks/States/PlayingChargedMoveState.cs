/*
 * Plays a charged move node from the move set. Enter looks up the node, winds up the shared state
 * timer for its duration, copies its attack points and spawns a pooled move conductor at the
 * attack position. It also captures the first active vibrance spell entity, if there is one. Each
 * FixedUpdate either hands control to WaitingNextNodeState once the timer expires or spawns a
 * strong attack for every attack point that has been reached. Strong attacks carry the captured
 * vibrance spell and its id, plus on-attack status effects flagged for strong hits. Exit returns
 * the conductor to the pool and clears the per-move state.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Combat.HeroAttacks.Services;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.Plugins.States;
using CodeBase.Gameplay.Combat.HeroAttacks.Pools;
using CodeBase.Gameplay.Combat.HeroAttacks.Services;
using CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract;
using CodeBase.Gameplay.WeaponMoveSets;
using CodeBase.Gameplay.WeaponMoveSets.Animation;
using CodeBase.Gameplay.WeaponMoveSets.Nodes;
using Entitas;
using Gameplay.Combat.Attacks;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using UnityEngine;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States
{
  public class PlayingChargedMoveState : DurationalState, IPayloadedState<MovePayload>
  {
    private readonly IMoveSetProvider _moveSetProvider;
    private readonly HeroAttackStateMachine _stateMachine;
    private readonly IMoveSetPools _pools;
    private readonly IAttackInput _attackInput;
    private MoveConductor _moveConductor;
    private ChargedMoveNode _node;
    private List<float> _attackPoints;
    private bool _hintPlayed;
    /// <summary>
    /// Entitas group of entities that have a spell id, a vibrance spell and the active flag; it is
    /// read once per Enter.
    /// </summary>
    private readonly IGroup<GameEntity> _vibranceGroup;
    private readonly Player _player;
    private VibranceSpell _activeVibranceSpell;
    /// <summary>
    /// -1 marks that no vibrance spell is attached; it is reset on both Enter and Exit so one
    /// move's spell is not carried into the next.
    /// </summary>
    private int _activeVibranceSpellId = -1;

    public PlayingChargedMoveState(MoveStateTimer stateTimer, IMoveSetProvider moveSetProvider,
      HeroAttackStateMachine stateMachine, IMoveSetPools pools, IAttackInput attackInput, GameContext game, Player player) : base(stateTimer)
    {
      _player = player;
      _moveSetProvider = moveSetProvider;
      _stateMachine = stateMachine;
      _pools = pools;
      _attackInput = attackInput;
      
      _vibranceGroup = game.GetGroup(GameMatcher
        .AllOf(GameMatcher.SpellId, GameMatcher.VibranceSpell, GameMatcher.Active));
    }

    public void Enter(MovePayload payload)
    {
      _activeVibranceSpell = null;
      _activeVibranceSpellId = -1;
      // NodeId must name a ChargedMoveNode: the as-cast gives null otherwise, and Duration is read
      // from the result right after.
      _node = _moveSetProvider.GetNode(payload.NodeId) as ChargedMoveNode;
      StateTimer.WindUp(_node.Duration, payload);
      // A copy, so removing fired points later leaves the node's own attack points untouched.
      _attackPoints = new List<float>(_node.AttackPoints);

      // With cursor positioning the attack position is overwritten before the conductor spawns
      // there; other positioning keeps whatever ActiveAttackPosition already holds.
      if (_node.Positioning == MovePositioning.CursorPos)
      {
        _attackInput.SetCursorPositionAsAttackPosition();
      }

      _moveConductor = _pools.MoveConductors.Spawn(_node.Prefab, _attackInput.ActiveAttackPosition);
      
      AttachActiveVibranceSpell();
    }

    public override void FixedUpdate()
    {
      base.FixedUpdate();

      // Expiry is checked before attack points, so any point not yet fired when the timer expires
      // never fires.
      if (StateTimer.IsExpired)
      {
        EnterWaitingState();
        return;
      }

      WatchAttackPoints();
    }

    private void WatchAttackPoints()
    {
      // Fires each point that Duration has reached and removes it so it fires once; e.g. points
      // [0.2, 0.5] at Duration 0.3 give one attack and leave [0.5].
      for (int i = 0; i < _attackPoints.Count; i++)
      {
        float attackPoint = _attackPoints[i];
        if (Duration >= attackPoint)
        {
          CreateStrongAttack(_attackInput.ActiveAttackPosition);
          _attackPoints.Remove(attackPoint);
        }
      }
    }

    private void CreateStrongAttack(Vector3 worldPos)
    {
      // Damage is the node multiplier times the player's calculated damage, e.g. 1.5 × 40 = 60;
      // impact prefab and vibrance data are added only when present.
      AttackEntity attackEntity = CreateAttackEntity
        .Empty()
        .WithNewId()
        .AddProducer(Player.Get)
        .AddWorldPosition(worldPos)
        .AddDamage(_node.DamageMultiplier * Player.Get.CalculateDamage())
        .AddElement(Element.Physical)
        .AddOrigin(DamageOrigin.StrongStrike)
        .Do(x => x.AddImpactPrefab(_node.ImpactPrefab), _node.ImpactPrefab != null)
        .Do(x => x.AddVibranceSpell(_activeVibranceSpell), _activeVibranceSpell != null)
        .Do(x => x.AddSpellLink(_activeVibranceSpellId), _activeVibranceSpell != null)
        .With(x => x.isSimpleAttack = true)
        .With(x => x.isStrongAttack = true)
        .With(x => x.isPlayerAttack = true)
        .With(x => x.isBlowUpIfLethal = _node.CanBlowUp);
        
      AddFastAttackEffects(attackEntity);
    }

    private void AddFastAttackEffects(AttackEntity attackEntity)
    {
      var statuses = _player.ActiveOnAttackEffectStatuses();
      
      // With no active statuses the attack gets no GuaranteedEffects component; otherwise the list
      // is created even if no status applies on strong hits.
      if (statuses.Count <= 0)
        return;
        
      attackEntity.AddGuaranteedEffects(new List<EffectDescription>(statuses.Count));
      
      foreach (EffectEntity statusEntity in statuses)
      {
        if (statusEntity.OnAttackEffect.AppliesOnStrong == false)
          continue;
            
        attackEntity.GuaranteedEffects.Add(statusEntity.OnAttackEffect.EffectDescription);
      }
    }

    private void EnterWaitingState()
    {
      _stateMachine.Enter<WaitingNextNodeState>();
    }

    public void Exit()
    {
      // Despawn is keyed by the node's prefab, so it has to run before _node is cleared.
      _pools.MoveConductors.Despawn(_node.Prefab, _moveConductor);
      _moveConductor = null;
      _node = null;
      _activeVibranceSpell = null;
      _activeVibranceSpellId = -1;
    }

    private void AttachActiveVibranceSpell()
    {
      var entity = GetActiveVibranceSpell();
      _activeVibranceSpell = entity?.VibranceSpell;
      _activeVibranceSpellId = entity?.SpellId ?? -1;
    }
    
    /// <summary>
    /// Only the first active vibrance spell in the group is used; an empty group yields null.
    /// </summary>
    private GameEntity GetActiveVibranceSpell() => 
      _vibranceGroup.count <= 0 ? null : _vibranceGroup.AsEnumerable().FirstOrDefault();
  }
}
