/*
 * Plays a fast move node. Enter resolves the MoveNode, winds up the timer, always takes the cursor
 * position as the attack position and spawns a pooled conductor there. It also plays miss sounds
 * if the move set has any and records where a following fast sequence should resume. Each
 * FixedUpdate fires a fast strike for each attack point reached until the timer expires, then
 * enters CheckFastAttackContinuesState. A strike spends stamina when a weapon is equipped and
 * spawns a physical attack with on-attack effects flagged for fast hits. It may also roll extra
 * elemental attacks, and it stamps the input's last fast attack time.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Combat.HeroAttacks.Services;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.Sound;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.Plugins.States;
using CodeBase.Gameplay.Combat.HeroAttacks.Pools;
using CodeBase.Gameplay.Combat.HeroAttacks.Services;
using CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract;
using CodeBase.Gameplay.WeaponMoveSets;
using CodeBase.Gameplay.WeaponMoveSets.Animation;
using CodeBase.Gameplay.WeaponMoveSets.Nodes;
using Gameplay.Combat.Attacks;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using StaticData.Data;
using UnityEngine;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States
{
  public class PlayingFastMoveState : DurationalState, IPayloadedState<MovePayload>
  {
    private readonly IMoveSetProvider _moveSetProvider;
    private readonly ITime _time;
    private readonly HeroAttackStateMachine _stateMachine;
    private readonly IAttackInput _attackInput;
    private readonly HeroStaminaConfig _heroStaminaConfig;
    private readonly IMoveSetPools _pools;
    private readonly GearController _gear;
    private MoveConductor _moveConductor;
    private MoveNode _node;
    private List<float> _attackPoints;
    private readonly Player _player;
    private readonly ISoundService _soundDirector;

    public PlayingFastMoveState(MoveStateTimer stateTimer, IMoveSetProvider moveSetProvider, ITime time,
      HeroAttackStateMachine stateMachine, IAttackInput attackInput, HeroStaminaConfig heroStaminaConfig, IMoveSetPools pools, GearController gear, ISoundService soundDirector) : base(stateTimer)
    {
      _soundDirector = soundDirector;
      _moveSetProvider = moveSetProvider;
      _time = time;
      _stateMachine = stateMachine;
      _attackInput = attackInput;
      _heroStaminaConfig = heroStaminaConfig;
      _pools = pools;
      _gear = gear;

      // The player is captured once at construction; every strike and stat read uses this
      // reference.
      _player = Player.Get;
    }

    public void Enter(MovePayload payload)
    {
      _node = _moveSetProvider.GetNode(payload.NodeId) as MoveNode;
      StateTimer.WindUp(_node.Duration, payload);
      _attackPoints = new List<float>(_node.AttackPoints);
      // Unlike the charged and special states, the node's positioning is not consulted: fast moves
      // always aim at the cursor.
      _attackInput.SetCursorPositionAsAttackPosition();
      _moveConductor = _pools.MoveConductors.Spawn(_node.Prefab, _attackInput.ActiveAttackPosition);
      
      // The miss sound plays on entry, before any attack point is reached.
      if(_moveSetProvider.MissSounds.IsNullOrEmpty() == false)
        _soundDirector.PlayMiss(_moveSetProvider.MissSounds);
      
      SetFastSequenceStartFromHere();

    }

    public override void FixedUpdate()
    {
      base.FixedUpdate();

      if (StateTimer.IsExpired)
      {
        // Expiry leads to CheckFastAttackContinuesState rather than WaitingNextNodeState, so
        // continuing a fast chain is decided there.
        _stateMachine.Enter<CheckFastAttackContinuesState>();
        return;
      }

      WatchAttackPoints();
    }

    public void Exit()
    {
      _pools.MoveConductors.Despawn(_node.Prefab, _moveConductor);
      _moveConductor = null;
      _node = null;
    }

    private void WatchAttackPoints()
    {
      // Same reached-point rule as the other move states: points [0.1, 0.4] at Duration 0.2 fire
      // one strike and leave [0.4].
      for (int i = 0; i < _attackPoints.Count; i++)
      {
        float attackPoint = _attackPoints[i];
        if (Duration >= attackPoint)
        {
          FastStrike(_attackInput.ActiveAttackPosition);
          _attackPoints.Remove(attackPoint);
        }
      }
    }

    private void FastStrike(Vector2 worldPos)
    {
      // The cost depends on the equipped weapon and is negated before being applied; with no
      // weapon equipped no stamina is spent.
      _player.Do(p =>
      {
        p.ModifyStamina(-1 * _heroStaminaConfig.AttackStaminaCost(_gear.Weapon));
      }, _gear.WeaponIsEquipped);

      // Fast strikes never set isStrongAttack; damage is the node multiplier times calculated
      // damage, e.g. 0.8 × 50 = 40.
      AttackEntity attackEntity = CreateAttackEntity
        .Empty()
        .WithNewId()
        .AddProducer(_player)
        .AddWorldPosition(worldPos)
        .AddDamage(_node.DamageMultiplier * _player.CalculateDamage())
        .AddElement(Element.Physical)
        .AddOrigin(DamageOrigin.FastStrike)
        .Do(x => x.AddImpactPrefab(_node.ImpactPrefab), _node.ImpactPrefab != null)
        .With(x => x.isSimpleAttack = true)
        .With(x => x.isPlayerAttack = true)
        .With(x => x.isBlowUpIfLethal = _node.CanBlowUp);

      AddFastAttackEffects(attackEntity);

      DealElementalDamage(worldPos);
      
      // Stamped on each strike, after all attack entities for it are created.
      _attackInput.LastFastAttackTime = _time.Current;
    }

    private void AddFastAttackEffects(AttackEntity attackEntity)
    {
      var statuses = _player.ActiveOnAttackEffectStatuses();
      
      // With no active statuses the attack gets no GuaranteedEffects component; otherwise only
      // statuses flagged AppliesOnFast are copied in.
      if (statuses.Count <= 0)
        return;
        
      attackEntity.AddGuaranteedEffects(new List<EffectDescription>(statuses.Count));
      
      foreach (EffectEntity statusEntity in statuses)
      {
        if (statusEntity.OnAttackEffect.AppliesOnFast == false)
          continue;
            
        attackEntity.GuaranteedEffects.Add(statusEntity.OnAttackEffect.EffectDescription);
      }
    }

    private void SetFastSequenceStartFromHere()
    {
      // IsFinal is checked first so Next is only read on non-final nodes; a following fast move
      // becomes the sequence entry, and any other case resets it.
      if (!_node.IsFinal && _node.Next.NodeType == MoveNodeType.FastMove)
      {
        _moveSetProvider.SetFastSequenceEntry(_node.Next.Id);
      }
      else
      {
        _moveSetProvider.ResetFastSequenceEntry();
      }
    }

    private void DealElementalDamage(Vector2 worldPos)
    {
      // A roll in [0, 1] above the proc chance skips all elemental damage; with a chance of 0.25
      // the roll must be at most 0.25 to proceed.
      if ((Random.Range(0f, 1f) > _player.Stats[StatsMain.ElementalProcChance].Effective))
      {
        return;
      }

      StatsMain[] BasicElements = new[]
      {
        StatsMain.BloodDmgInc,
        StatsMain.RadianceDmgInc,
        StatsMain.PoisonDmgInc,
        StatsMain.FireDmgInc,
        StatsMain.IceDmgInc,
      };

      // Each basic element with a positive effective stat spawns its own attack dealing that stat
      // value flat; e.g. Fire 5 and Ice 3 give two attacks, one fire 5 and one ice 3.
      foreach (StatsMain statsMain in BasicElements)
      {
        float dmg = _player.Stats[statsMain].Effective;
        if (dmg > 0)
        {
          Element element = Element.Physical;
          switch (statsMain)
          {
            case StatsMain.BloodDmgInc:
              element = Element.Blood;
              break;
            case StatsMain.RadianceDmgInc:
              element = Element.Radiance;
              break;
            case StatsMain.PoisonDmgInc:
              element = Element.Poison;
              break;
            case StatsMain.FireDmgInc:
              element = Element.Fire;
              break;
            case StatsMain.IceDmgInc:
              element = Element.Ice;
              break;
            case StatsMain.CosmosDmgInc:
              element = Element.Fire;
              break;
            case StatsMain.MetaDmgInc:
              break;
          }

          CreateAttackEntity
            .Empty()
            .WithNewId()
            .AddProducer(_player)
            .AddWorldPosition(worldPos)
            .AddDamage(dmg)
            .AddElement(element)
            .AddOrigin(DamageOrigin.ElementalDamage)
            .With(x => x.isSimpleAttack = true)
            .With(x => x.isPlayerAttack = true);
        }
      }
    }
   }
}
