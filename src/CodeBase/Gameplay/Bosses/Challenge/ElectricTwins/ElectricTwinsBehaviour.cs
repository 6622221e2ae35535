/*
 * Drives two twins as one boss. On start it makes both twins immortal and immune to stun and
 * freeze effects, and it records the defeat in the player's dialog knowledge. On battle entry it
 * places and tags the boss entity, creates its ability entities, hooks the twins' cast callbacks,
 * initializes the ability picker, registers both twins and requests the first ability node. After
 * ActivateFields, Update reverses both twins' polarity once per cooldown. CleanUp stops camera
 * shaking, marks the player's charge statuses as unapplied and emits a boss cleanup entity.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories.Extensions;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.Entitas;
using Gameplay.Bosses;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.Midgets;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zenject;

namespace CodeBase.Gameplay.Bosses.Challenge.ElectricTwins
{
  public class ElectricTwinsBehaviour : BehaviourModule
  {
    /// <summary>
    /// Seconds between polarity reversals, counted in Update only after ActivateFields.
    /// </summary>
    public float ReversePolarityCooldown = 30;
    public ElectricTwin NegativeTwin;
    public ElectricTwin PositiveTwin;
    public AbilitySequenceGraph AbilitySequenceGraph;
    private ElectricTwin[] _twins;
    private IBossAbilityPicker _abilityPicker;
    private float _reversePolarityTimer;
    private ITime _time;
    private float _dodgeDuration = 0.4f;
    private EnemyPackController _enemyPack;
    private bool _fieldsActive;
    private CameraController _cameraController;

    [Inject]
    public void Construct(EnemyPackController enemyPack,
      IBossAbilityPicker bossAbilityPicker,
      ITime time,
      CameraController cameraController)
    {
      _time = time;
      _abilityPicker = bossAbilityPicker;
      _enemyPack = enemyPack;
      _cameraController = cameraController;
    }

    protected override void OnAwake()
    {
      base.OnAwake();
      // Built here so that OnStart, the battle setup and ReversePolarity can all loop over both
      // twins; both serialized references must already be assigned.
      _twins = new[] { NegativeTwin, PositiveTwin };
    }

    protected override void OnStart()
    {
      base.OnStart();
      Parent.OnEnteredBattle += EnterBattleAsBoss;

      foreach (ElectricTwin electricBoss in _twins)
      {
        electricBoss.Monster.Immortalize();

        electricBoss.Monster.State.ImmunityToEffects.AddRange(new List<EffectTypeId>
        {
          EffectTypeId.Stun, EffectTypeId.StunStatus, EffectTypeId.FreezeApplier, EffectTypeId.FreezeBuildupGainer,
          EffectTypeId.Freeze
        });
      }

      // Sets the dialog flag when the boss is killed; the killed value itself is ignored.
      Parent.MonsterKilled += _ => Player.Knowledge.Dialogs.OldMill.ElectricTwinsDefeated = true;
    }

    public override void Update()
    {
      base.Update();
      // Runs every frame, even before the fields are active, so the picker always tracks the
      // current effective Swiftness.
      _abilityPicker.SetDurationModifier(Monster.MainStats[StatsMain.Swiftness].Effective);

      if (!_fieldsActive)
        return;

      // Frame time, not fixed time: the countdown follows Update's frame rate.
      _reversePolarityTimer -= UnityEngine.Time.deltaTime;
      if (_reversePolarityTimer <= 0)
        ReversePolarity();
    }

    public void ActivateFields()
    {
      // Both twins play the same conductor ability index before their fields appear.
      PositiveTwin.Conductor.PlayAbility(2);
      NegativeTwin.Conductor.PlayAbility(2);

      PositiveTwin.ActivateField();
      NegativeTwin.ActivateField();
      // Restarts the countdown, so the first reversal comes one full cooldown after activation.
      _reversePolarityTimer = ReversePolarityCooldown;
      _fieldsActive = true;
    }

    private void ReversePolarity()
    {
      _twins.ForEach(x => x.ReversePolarity());
      // Adding keeps overshoot: with a 30 s cooldown, a timer at -0.01 becomes 29.99. Only one
      // reversal happens per frame.
      _reversePolarityTimer += ReversePolarityCooldown;
    }

    private void EnterBattleAsBoss()
    {
      // Ability entities are created before the picker is initialized; the twins enter battle only
      // after that, and the final next-ability-node request starts the sequence.
      PlaceOnSpot();
      SetupBossEntity();
      SetupAllyAttacks();
      SetupAllyAbilities();
      SetupActivateFieldsAbility();
      SubscribeAllyConductors();
      Parent.Arbiter.Disable();
      _abilityPicker.Initialize(AbilitySequenceGraph, Monster);

      foreach (ElectricTwin twin in _twins)
      {
        _enemyPack.Register(twin.Parent);
        twin.Parent.RegisterInBattle();
        twin.Parent.EnteredBattle();
      }

      CreateBossEntity
        .Empty()
        .isNextAbilityNodeRequest = true;
    }

    private void SetupActivateFieldsAbility()
    {
      CreateBossEntity
        .AsBossAbility(Monster)
        .With(x => x.isActivateFieldsAbility = true);
    }

    private void SetupAllyAbilities()
    {
      CreateBossEntity
        .AsBossAbility(Monster)
        .With(x => x.isAllyCastForDurationAbility = true);

      CreateBossEntity
        .AsBossAbility(Monster)
        .With(x => x.isAllyThrowCustomProjectileAbility = true);

      CreateBossEntity
        .AsBossAbility(Monster)
        .With(x => x.isAllyApplyEffectOnAbility = true);

      CreateBossEntity
        .AsBossAbility(Monster)
        .With(x => x.isAllyStartCast = true);

      CreateBossEntity
        .AsBossAbility(Monster)
        .With(x => x.isAllyEndCast = true);
    }

    private void SubscribeAllyConductors()
    {
      void SubscribeElectricExplosionCast()
      {
        // Each twin's cast points, both first and second, flag its own minion entity; assignment
        // replaces any earlier callback.
        PositiveTwin.Conductor.Cast1PointCallback = () => PositiveTwin.Parent.MinionEntity.isPerformedCastPoint = true;
        PositiveTwin.Conductor.Cast2PointCallback = () => PositiveTwin.Parent.MinionEntity.isPerformedCastPoint = true;

        NegativeTwin.Conductor.Cast1PointCallback = () => NegativeTwin.Parent.MinionEntity.isPerformedCastPoint = true;
        NegativeTwin.Conductor.Cast2PointCallback = () => NegativeTwin.Parent.MinionEntity.isPerformedCastPoint = true;

        // Only the negative twin's state exits are watched, so its leaving Cast2 is what ends the
        // camera shake.
        NegativeTwin.Conductor.StateExited += CheckChantFinished;
      }

      SubscribeElectricExplosionCast();
    }

    private void CheckChantFinished(EnemyState state)
    {
      if (state == EnemyState.Cast2)
        _cameraController.StopConstantShaking();
    }

    private void SetupAllyAttacks() =>
      CreateBossEntity
        .AsBossAbility(Monster)
        .With(x => x.isAllyAttackAbility = true);

    /// <summary>
    /// Uses the second enemy spot, so the pack must have at least two.
    /// </summary>
    private void PlaceOnSpot() =>
      _enemyPack.PlaceOnSpot(Parent, _enemyPack.EnemySpots[1], true);

    /// <summary>
    /// The Add calls need the parent's minion entity to lack these components, so this setup can
    /// run once per entity.
    /// </summary>
    private void SetupBossEntity() =>
      Parent.MinionEntity
        .AddTransform(transform)
        .ReplacePhase(BossPhase.First)
        .AddGameObj(gameObject)
        .With(x => x.isBoss = true)
        .With(x => x.isElectricTwinsBoss = true)
        .With(x => x.isEnteredFirstPhase = true);

    public override void CleanUp()
    {
      base.CleanUp();
      _cameraController.StopConstantShaking();
      Parent.OnEnteredBattle -= EnterBattleAsBoss;
      // The null-conditional skips statuses the player doesn't have; the ones present are flagged
      // for unapplying.
      Player.Status(EffectTypeId.NegativeChargeReversal, false)?.With(x => x.isUnapplied = true);
      Player.Status(EffectTypeId.PositiveChargeReversal, false)?.With(x => x.isUnapplied = true);
      Player.Status(EffectTypeId.NegativeChargeBuildup, false)?.With(x => x.isUnapplied = true);
      Player.Status(EffectTypeId.PositiveChargeBuildup, false)?.With(x => x.isUnapplied = true);

      // A standalone entity tied to the monster's affectable, flagged so that systems can tear the
      // boss down.
      CreateEntity
        .Empty()
        .AddAffectable(Monster)
        .isCleaningBossUp = true;
    }
  }

  /// <summary>
  /// Unique flag: at most one game entity, the twins' boss entity, carries it.
  /// </summary>
  [Game]
  [Unique]
  public class ElectricTwinsBoss: IComponent { }

  /// <summary>
  /// Boss-context flag for the ability entity made in SetupActivateFieldsAbility.
  /// </summary>
  [Boss]
  public class ActivateFieldsAbility : IComponent { }
}
