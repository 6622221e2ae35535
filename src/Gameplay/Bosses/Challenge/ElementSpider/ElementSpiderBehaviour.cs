/*
 * Runs the element spider boss. OnStart collects the leg damage counters from children, builds the
 * sequence generator and subscribes to battle entry, interrupts, death and state changes; CleanUp
 * removes those subscriptions. Entering battle hands the generator to the ability picker, places
 * the spider, creates its boss and ability entities, then adds a sequence pause of 1.5. When the
 * generator reports a leg, the leg is stored for attack setup, every counter stops, and leg
 * visuals switch to active or banned. Separate methods fade elemental burst materials in and out
 * according to flags on the minion entity.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.Entitas;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Settings;
using CodeBase.View.Fx;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.Midgets;
using UnityEngine;

namespace Gameplay.Bosses.Challenge.ElementSpider
{
  public class ElementSpiderBehaviour : EnemyDependant
  {
    /// <summary>
    /// Passed as the cooldown duration of the projectile ability entity built in SetupProjectiles.
    /// </summary>
    public float StompCooldown = 15f;

    public int MaxFireStacks = 3;
    public int MaxPoisonStacks = 3;
    public int MaxSwiftnessStacks = 3;
    /// <summary>
    /// Read once in OnStart when the generator is built, so later edits to this field do not reach
    /// it.
    /// </summary>
    public float WaveStompChance = 0.15f;
    
    /// <summary>
    /// Conductor ability indices played by the hit-and-enrage methods.
    /// </summary>
    private const int HitMediumIndex = 2;
    private const int HitHardIndex = 3;

    private IBossAbilityPicker _abilityPicker;
    private EnemyPackController _enemyPack;
    public AbilitySequenceGraph AbilitySequenceGraph;
    /// <summary>
    /// Read by ElementSpiderAttackBehaviour for each attack, so it holds the leg of the sequence
    /// currently running.
    /// </summary>
    public ElementalLeg ChosenLeg { get; set; }
    /// <summary>
    /// The same value is given to the generator and to every counter, so the ban visuals and the
    /// leg choice agree.
    /// </summary>
    public float LegBanDamageThreshold;

    private ElementSpiderAbilitySequenceGenerator _abilitySequenceGenerator;
    private SpiderElementsBuster _elementBuster;
    private CameraController _cameras;
    private List<SpiderLegDamageCounter>_legDamageCounters;

    private ISettings _settings;

    [Zenject.Inject]
    public void Construct(EnemyPackController enemyPack, IBossAbilityPicker bossAbilityPicker, CameraController cameras, ISettings settings)
    {
      _settings = settings;
      _cameras = cameras;
      _abilityPicker = bossAbilityPicker;
      _enemyPack = enemyPack;
    }

    protected override void OnAwake()
    {
      base.OnAwake();
      _elementBuster = GetComponent<SpiderElementsBuster>();
    }

    protected override void OnStart()
    {
      base.OnStart();
      Parent.OnEnteredBattle += EnterBattleAsBoss;
      // Counters are gathered first because the generator keeps this list and the threshold loop
      // below iterates it.
      _legDamageCounters = GetComponentsInChildren<SpiderLegDamageCounter>().ToList();
      // The conductor lets the generator refuse to pick while an ability is playing.
      _abilitySequenceGenerator = new ElementSpiderAbilitySequenceGenerator(_legDamageCounters, LegBanDamageThreshold, WaveStompChance, Conductor);
      _abilitySequenceGenerator.Chosen += SetChosenLeg;
      Monster.Interrupted += InterruptAbilityPicker;
      _legDamageCounters.ForEach(x => x.SetBanThreshold(LegBanDamageThreshold));
      Parent.MonsterKilled += UpdateKnowledge;
      Conductor.StateEntered += ActivateBurstMaterials;

      SetSwiftnessByDifficulty();
    }

    public override void Update()
    {
      base.Update();
      // Effective swiftness is pushed each frame, so buffs and debuffs change ability durations as
      // they apply.
      _abilityPicker.SetDurationModifier(Monster.MainStats[global::Mechanics.StatsMain.Swiftness].Effective);
    }

    private void EnterBattleAsBoss()
    {
      // The picker receives the graph and generator only on battle entry, so no sequence is
      // generated before the fight starts.
      _abilityPicker.Initialize(AbilitySequenceGraph, _abilitySequenceGenerator, Monster);
      PlaceOnSpot();
      SetupBossEntity();
      SetupAttacks();
      SetupProjectiles();
      CreateBossEntity.AsAbilitySequencePause(1.5f);
    }

    public void TakeBurstHitAndEnrage() => Conductor.PlayAbility(HitMediumIndex);

    public void TakeSevereHitAndEnrage() => Conductor.PlayAbility(HitHardIndex);

    /// <summary>
    /// Each burst's materials fade out only if its flag is cleared. Frost fades over 1 second, fire
    /// and poison over 0.3 seconds, and each group is deactivated after its tween.
    /// </summary>
    public void DeactivateFinishedBurstMaterials()
    {
      if (!Parent.MinionEntity.isUnderFireBurst)
      {
        LeanTween.value(gameObject,
            (float v) => _elementBuster.FireMaterials.Power = v,
            _elementBuster.FireMaterials.Power, 0f, 0.3f)
          .setOnComplete(_elementBuster.FireMaterials.Deactivate);
      }

      if (!Parent.MinionEntity.isUnderPoisonBurst)
      {
        LeanTween.value(gameObject,
            (float v) => _elementBuster.PoisonMaterials.Power = v,
            _elementBuster.PoisonMaterials.Power, 0f, 0.3f)
          .setOnComplete(_elementBuster.PoisonMaterials.Deactivate);
      }

      if (!Parent.MinionEntity.isUnderIceBurst)
      {
        LeanTween.value(gameObject,
            (float v) => _elementBuster.FrostMaterials.Power = v,
            _elementBuster.FrostMaterials.Power, 0f, 1f)
          .setOnComplete(_elementBuster.FrostMaterials.Deactivate);
      }
    }

    /// <summary>
    /// Frost fades in here, not in ActivateBurstMaterials, which handles only fire and poison.
    /// </summary>
    public void ActivateIceBurstVisuals()
    {
      if (Parent.MinionEntity.isUnderIceBurst)
      {
        _elementBuster.FrostMaterials.Activate();
        LeanTween.value(gameObject,
          (float v) => _elementBuster.FrostMaterials.Power = v,
          _elementBuster.FrostMaterials.Power, 1f, 1f);
      }
    }

    /// <summary>
    /// Difficulties other than Hard and Easy keep the swiftness base set on the monster.
    /// </summary>
    private void SetSwiftnessByDifficulty()
    {
      switch (CurrentDifficulty())
      {
        case GameplayDifficulty.Hard:
          Monster.MainStats[global::Mechanics.StatsMain.Swiftness].Base = 0.78f;
          break;
        case GameplayDifficulty.Easy:
          Monster.MainStats[global::Mechanics.StatsMain.Swiftness].Base = 0.7f;
          break;
      }
    }

    public GameplayDifficulty CurrentDifficulty() =>
      _settings.Gameplay.CurrentDifficulty;

    private void ActivateBurstMaterials(global::Mechanics.EnemyState state)
    {
      // Burst materials light up only on entering Ability1. Other states are ignored.
      if (state != global::Mechanics.EnemyState.Ability1) return;

      if (Parent.MinionEntity.isUnderFireBurst)
      {
        _elementBuster.FireMaterials.Activate();
        LeanTween.value(gameObject,
          (float v) => _elementBuster.FireMaterials.Power = v,
          _elementBuster.FireMaterials.Power, 1f, 1f);
      }

      if (Parent.MinionEntity.isUnderPoisonBurst)
      {
        _elementBuster.PoisonMaterials.Activate();
        LeanTween.value(gameObject,
          (float v) => _elementBuster.PoisonMaterials.Power = v,
          _elementBuster.PoisonMaterials.Power, 1f, 1f);
      }
    }

    /// <summary>
    /// Always uses the second enemy spot, index 1.
    /// </summary>
    private void PlaceOnSpot() => _enemyPack.PlaceOnSpot(Parent, _enemyPack.EnemySpots[1], true);

    private void InterruptAbilityPicker() => _abilityPicker.Interrupt();

    private void UpdateKnowledge(MonsterKilledArgs e)
    {
      Player.Knowledge.Dialogs.UndefeatableChallenge.ElementalSpiderDefeated = true;
    }

    private void SetupBossEntity()
    {
      // Flags the minion entity as the boss in its first phase and links it to this transform and
      // GameObject.
      Parent.MinionEntity.AddTransform(transform).ReplacePhase(BossPhase.First).AddGameObj(gameObject)
        .With(x => x.isBoss = true)
        .With(x => x.isElementSpiderBoss = true)
        .With(x => x.isEnteredFirstPhase = true);
    }

    private void SetupAttacks()
    {
      CreateBossEntity.AsBossAbility(Monster)
        .With(x => x.isAttackAbility = true);
    }

    private void SetupProjectiles()
    {
      // The projectile ability starts with its cooldown flag already set.
      CreateBossEntity.AsBossAbility(Monster)
        .AddCooldownDuration(StompCooldown)
        .With(x => x.isCooldownUp = true)
        .With(x => x.isThrowCustomProjectileAbility = true);
    }

    private void SetChosenLeg(ElementalLeg leg)
    {
      ChosenLeg = leg;
      Debug.Log($"<color=green> ChosenLeg {ChosenLeg}</color>");
      ProcessLegCountersAndVisuals();
      // None, used for stomps, flashes no leg.
      switch (leg)
      {
        case ElementalLeg.Ice:
          _elementBuster.FrostLegMaterials.Flash();
          break;
        case ElementalLeg.Fire:
          _elementBuster.FireLegMaterials.Flash();
          break;
        case ElementalLeg.Poison:
          _elementBuster.PoisonLegMaterials.Flash();
          break;
      }
    }

    private void ProcessLegCountersAndVisuals()
    {
      // With a leg chosen, its counter fades to active and the others fade to banned. With None,
      // every leg shows active. Counting stops in both cases.
      if (ChosenLeg != ElementalLeg.None)
      {
        foreach (SpiderLegDamageCounter counter in _legDamageCounters)
        {
          counter.StopCounting();
          if (counter.Leg == ChosenLeg)
          {
            counter.ShowActiveLegVisuals();
          }
          else
          {
            counter.ShowBannedLegVisuals();
          }
        }
      }
      else
      {
        foreach (SpiderLegDamageCounter counter in _legDamageCounters)
        {
          counter.StopCounting();
          counter.ShowActiveLegVisuals();
        }
      }

    }

    /// <summary>
    /// Undoes each OnStart subscription, stops camera shaking and creates an entity flagged
    /// isCleaningBossUp that carries this monster.
    /// </summary>
    public override void CleanUp()
    {
      base.CleanUp();
      Parent.MonsterKilled -= UpdateKnowledge;
      Monster.Interrupted -= InterruptAbilityPicker;
      _abilitySequenceGenerator.Chosen -= SetChosenLeg;
      Parent.OnEnteredBattle -= EnterBattleAsBoss;
      Conductor.StateEntered -= ActivateBurstMaterials;
      _cameras.StopConstantShaking();
      CreateEntity.Empty().AddAffectable(Monster).isCleaningBossUp = true;
    }
  }
}
