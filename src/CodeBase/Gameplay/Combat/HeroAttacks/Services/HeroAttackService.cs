/*
 * Starts hero attacks by driving HeroAttackStateMachine with nodes from IMoveSetProvider.
 * Initialize loads the move set of the equipped weapon, or a bare-fists fallback, enters
 * IdleState, and subscribes to weapon-slot changes and player death. Tick launches fast moves
 * while the player is attacking, and RequestCharge starts a charged move. Both start only from
 * IdleState and only after the checks on attack speed, skills, hits, block state and stamina pass.
 * Dispose undoes the subscriptions.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.View.Controllers.Gear;
using CodeBase.Gameplay.Combat.HeroAttacks.States;
using CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract;
using CodeBase.Gameplay.WeaponMoveSets;
using Mechanics;
using StaticData.Data;
using UnityEngine;
using View.SceneText;
using Zenject;
using Time = UnityEngine.Time;

namespace CodeBase.Gameplay.Combat.HeroAttacks.Services
{
  public class HeroAttackService : IHeroAttackService, ITickable, IDisposable, IInitializable
  {
    private readonly HeroAttackStateMachine _stateMachine;
    private readonly IMoveSetProvider _moveSetProvider;
    private readonly Player _player;
    private readonly SceneTextMaker _textMaker;
    private readonly IAttackInput _attackInput;
    private readonly HeroStaminaConfig _heroStaminaConfig;
    private readonly GearController _gear;
    private readonly ITime _time;
    private MoveSetConfig _defaultMoveSetConfig;
    /// <summary>
    /// One timestamp throttles both the stamina warning and the "cannot attack" message, so showing
    /// either one delays the other.
    /// </summary>
    private float _lastWarnTime;

    /// <summary>
    /// In seconds, compared against Unity's Time.time rather than ITime.
    /// </summary>
    private const float WarnDelay = 1f;

    public HeroAttackService(HeroAttackStateMachine stateMachine, IMoveSetProvider moveSetProvider,
      SceneTextMaker textMaker, IAttackInput attackInput, HeroStaminaConfig heroStaminaConfig, GearController gear, ITime time)
    {
      _player = Player.Get;
      _textMaker = textMaker;
      _attackInput = attackInput;
      _heroStaminaConfig = heroStaminaConfig;
      _gear = gear;
      _time = time;
      _stateMachine = stateMachine;
      _moveSetProvider = moveSetProvider;
    }
    public void RequestCharge()
    {
      // A charge request cancels a pending condition check, such as waiting for a follow-up input,
      // so that IsReady below sees IdleState.
      if (IsCheckingDurationalCondition())
        ResetToIdle();

      if(!IsReady())
        return;
      
      // Stamina is paid before the state changes, so a refused charge leaves the machine in Idle.
      if (!ReduceStaminaForChargedIfEnough())
        return;
      
      _moveSetProvider.SetActiveNode(_moveSetProvider.StartChargingNode);
      _stateMachine.Enter<ChargingState, string>(_moveSetProvider.ActiveNode.Id);
    }

    public void Initialize()
    {
      // The path is relative to a Resources folder. This config is used whenever no weapon is
      // equipped.
      _defaultMoveSetConfig = Resources.Load<MoveSetConfig>("Gameplay/WeaponMoveSets/Fists/fistsMoveSetConfig");
      _moveSetProvider.Refresh(_gear.WeaponIsEquipped ? _gear.Weapon.MoveSetConfig : _defaultMoveSetConfig);
      _stateMachine.Enter<IdleState>();
      _gear.SlotItemChanged += RefreshWeaponMoveSet;
      // Death forces the machine back to Idle.
      _player.Died += ResetToIdle;
    }

    public void Tick() =>
      WatchFastAttacks();

    public void StopAllAttacks() =>
      ResetToIdle();

    private void RefreshWeaponMoveSet(SlotItemChangedArgs args)
    {
      // Changes to any slot other than the weapon slot leave the move set alone.
      if (args.SlotTypeId != GearSlotTypeId.Weapon)
        return;
      
      _moveSetProvider.Refresh(_gear.WeaponIsEquipped ? _gear.Weapon.MoveSetConfig : _defaultMoveSetConfig);
      // After the provider is rebuilt, re-entering Idle restarts the machine against the new
      // nodes.
      _stateMachine.Enter<IdleState>();
    }

    private bool ReduceStaminaForChargedIfEnough()
    {
      // Without a weapon, a charged attack is free.
      if (_gear.WeaponIsEquipped)
      {
        // Example: base cost 10, weapon HeavyStaminaCost 4 and multiplier 2.5 give 10 + 4 × 2.5 =
        // 20 stamina.
        float staminaForCharged = ChargedAttackStaminaCost();

        if (_player.Stats.Stamina < staminaForCharged)
        {
          WarnNotEnoughStamina();
          return false;
        }

        _player.ModifyStamina(-1f * staminaForCharged);
      }

      return true;
    }

    //Модифицирую кол-во затрачиваемой стамины мощного удара в зависимости от того, какое оружие в руках героя.
    private float ChargedAttackStaminaCost() =>
      _heroStaminaConfig.BaseStrongAttackCost +
      _gear.Weapon.HeavyStaminaCost * _heroStaminaConfig.WeaponStrongAttackMultiplier;

    private void WarnNotEnoughStamina()
    {
      float now = Time.time;
      
      // The comparison is strict. With the last warning at 5.0, a request at 5.8 stays silent and
      // one at 6.1 shows the message.
      if (_lastWarnTime + WarnDelay < now)
      {
        _lastWarnTime = now;
        // The message is drawn 0.2 units above the cursor position.
        _textMaker.CombatMessage(_attackInput.CursorWorldPosition.AddY(0.2f), 
          ScenarioExtensions.LocalizeOrWarnAndUseTerm("SceneMessag/NotEnoughStamina"), 
          Color.gray, true);
      }
    }
    
    private void WatchFastAttacks()
    {
      // Fast attacks are polled only while the player's Attacking flag is set.
      if (!_player.Attacking)
        return;

      if (!IsReady())
        return;

      if (!CanAttack())
        return;
      
      // CanAttack has already required the gap to exceed the interval strictly. With AttackSpeed
      // 0.5 and the last attack at 10.0, a tick at 10.5 still waits and one at 10.51 starts the
      // move.
      if (_time.Current  - _attackInput.LastFastAttackTime >= _player.Stats[StatsMain.AttackSpeed].Effective)
      {
        // The fast entry may be a later node of a sequence, because the provider moves it forward
        // and resets it after a timeout.
        _moveSetProvider.SetActiveNode(_moveSetProvider.ActiveFastSequenceEntry);
        _stateMachine.Enter<PlayingFastMoveState, MovePayload>(MovePayload.FromNodeId(_moveSetProvider.ActiveNode.Id));
        _attackInput.LastFastAttackTime = _time.Current;
      }
    }

    private bool CanAttack()
    {
      // A null HoldingSkill counts as inactive.
      if (_gear.HoldingSkill?.IsActive ?? false)
        return false;
      
      if (_time.Current - _attackInput.LastFastAttackTime <= _player.Stats[StatsMain.AttackSpeed].Effective)
        return false;

      if (!Battle.HitsAvailable())
        return false;
      
      // Like the stamina warning, this message is limited to one per WarnDelay seconds while the
      // block lasts.
      if (_player.Stats.State.AttackIsBlocked || _player.State.IsStunned)
      {
        // Uses the same throttle and delay as WarnNotEnoughStamina.
        if (_lastWarnTime + WarnDelay < Time.time)
        {
          _lastWarnTime = Time.time;
          _textMaker.CombatMessage(_attackInput.CursorWorldPosition, 
            ScenarioExtensions.LocalizeOrWarnAndUseTerm("SceneMessag/CannotAttackNow"),
            Color.gray, false);
        }
        return false;
      }

      // This only checks stamina against the weapon's fast-attack cost. This method deducts
      // nothing.
      if (NotEnoughStaminaForFastStrike())
      {
        WarnNotEnoughStamina();
        return false;
      }
      
      return true;
    }
    
    private bool NotEnoughStaminaForFastStrike() =>
      _player.Stamina < _heroStaminaConfig.AttackStaminaCost(_gear.Weapon);

    private void ResetToIdle() =>
      _stateMachine.Enter<IdleState>();

    private bool IsReady() =>
      _stateMachine.InState<IdleState>();

    /// <summary>
    /// True for any subclass of DurationalConditionCheckState.
    /// </summary>
    private bool IsCheckingDurationalCondition() =>
      _stateMachine.CurrentStateInfo.State is DurationalConditionCheckState;

    public void Dispose()
    {
      _defaultMoveSetConfig = null;
      // The null-conditional skips the call if no state machine is present.
      _stateMachine?.Dispose();
      _gear.SlotItemChanged -= RefreshWeaponMoveSet;
      _player.Died -= ResetToIdle;
    }
  }
}
