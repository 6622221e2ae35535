/*
 * Drives a monster's basic attack from animation callbacks. StartAttack picks the per-attack parry
 * window and damage origin and plays the animation. The active-frame callback then builds an
 * attack entity, and the parry-frames callback moves that entity from winding up to checking
 * parry. A separate timing entity is created just before the parry check. Effects, projectile
 * parameters, perilous parameters and producer overrides wait in fields until the entity is built.
 * OnStart must run first to wire the callbacks, and CleanUp removes them and destroys the current
 * attack entity.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.View.Controllers.Enemies;
using Gameplay.BehaviourModules.PerilousAttacks;
using Gameplay.Combat.Attacks;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using UnityEngine;

namespace Gameplay.BehaviourModules.Common
{
    public class AttackBehaviour : BehaviourModule, ICopyable
  {
    /// <summary>
    /// Parry window per attack, indexed by attack number minus one, so attack 1 reads entry 0.
    /// </summary>
    public List<float> ParryCheckDurations = new List<float> {0.1f, 0.1f, 0.1f, 0.1f};

    /// <summary>
    /// Damage origin per attack, indexed the same way as ParryCheckDurations.
    /// </summary>
    public List<DamageOrigin> DamageOrigins = new List<DamageOrigin>
    {
        DamageOrigin.FastStrike,
        DamageOrigin.FastStrike,
        DamageOrigin.FastStrike,
        DamageOrigin.FastStrike,
    };

    /// <summary>
    /// Written to the entity's parry fx scale only when greater than zero.
    /// </summary>
    public float RescaleParryFx = 1f;
    
    public HitImpact HitImpact => _hitImpact;

    /// <summary>
    /// This and ActiveParryCheckDuration are chosen by StartAttack and read when the next attack
    /// entity is built.
    /// </summary>
    protected DamageOrigin ActiveDamageOrigin = DamageOrigin.FastStrike;
    private AttackEntity _attackEntity;
    private HitImpact _hitImpact;
    protected float ActiveParryCheckDuration;
    /// <summary>
    /// One-shot: the next built attack entity consumes it and then it is cleared.
    /// </summary>
    private PerilousAttackParams _perilousAttackParams;
    private List<EffectDescription> _activeAttackEffects;
    private AttackProjectileParams _activeAttackProjectileParams;
    /// <summary>
    /// When set, this replaces Parent as the producer of every later attack, and the ripostable
    /// override does the same, until CleanUp clears them.
    /// </summary>
    private IAffectable _overridenProducer;
    private IRipostable _overridenRipostable;

    protected override void OnStart()
    {
      base.OnStart();
      Conductor.BeforeParryCheckCallback += BeforeParryCheck;
      Conductor.ParryFramesCallback += ParryCheck;
      Conductor.AttackActiveFrameStartCallback += ActivateAttack;
      
      // The true argument includes inactive children, so a disabled HitImpact object is still
      // found.
      _hitImpact = GetComponentInChildren<HitImpact>(true);
      Monster.Interrupted += Interrupt;
      // Seeding with the instance id makes each monster's first cooldown offset repeatable.
      // Reseeding with the tick count afterwards keeps the global Unity random sequence from
      // staying fixed for other code. Example: AttackSpeed 2 and Random.value 0.5 put
      // LastCooldownSet one unit after the current time.
      Random.InitState(Parent.InstanceId);
      LastCooldownSet = Assets.CodeBase.Common.Game.Time.Current +
                        Random.value * Monster.MainStats[StatsMain.AttackSpeed].Effective;
      Random.InitState(System.Environment.TickCount);
    }

    /// <summary>
    /// Ready only while the parent is active, the monster is neither stunned nor attack-blocked,
    /// and the player is alive.
    /// </summary>
    public override bool IsReady() =>
      Parent.IsActive
      && !Monster.State.IsStunned
      && !Monster.State.AttackIsBlocked
      && !Player.IsDead;

    /// <summary>
    /// Marks only the next built attack as perilous; AddPerilousComponentsIfNeeded clears the
    /// params afterward.
    /// </summary>
    public void MakePerilousAttack(PerilousAttackParams perilousAttackParams) =>
      _perilousAttackParams = perilousAttackParams;

    /// <summary>
    /// Stores effects and projectile params for the entity that ActivateAttack builds later, when
    /// the animation reaches its active frame, then starts that animation.
    /// </summary>
    public void StartAttack(int attackIndex, List<EffectDescription> effects = null,
      AttackProjectileParams attackProjectileParams = null)
    {
      _activeAttackEffects = effects;
      _activeAttackProjectileParams = attackProjectileParams;
      ActiveParryCheckDuration = ParryCheckDurations.ElementAtOrFirst(attackIndex - 1);
      ActiveDamageOrigin = DamageOrigins.ElementAtOrFirst(attackIndex - 1);
      Conductor.PlayAttack(attackIndex);
    }
    
    /// <summary>
    /// Both overrides persist across attacks; a null argument falls back to Parent when the entity
    /// is built.
    /// </summary>
    public void OverrideProducer(IAffectable producer, IRipostable ripostable)
    {
      _overridenProducer = producer;
      _overridenRipostable = ripostable;
    }

    /// <summary>
    /// Empty hook run on Monster.Interrupted for subclasses to override.
    /// </summary>
    protected virtual void Interrupt()
    {
    }

    /// <summary>
    /// Returns the hero's world position as it stands.
    /// </summary>
    public static Vector2 RandomPositionWithinHeroBody()
    {
      return Assets.CodeBase.Common.Game.Hero.WorldPosition;
    }

    /// <summary>
    /// Runs on the animation's active-frame callback; the entity id links the HitImpact to this
    /// attack.
    /// </summary>
    private void ActivateAttack()
    {
      _attackEntity = SetupAttackEntity();
      _hitImpact.ActivateDefault(_attackEntity.Id);
    }
    
    /// <summary>
    /// The conditional Do steps add effects only when the list is non-empty, projectile data only
    /// when set, and the guaranteed flag only when the params ask for it. ToList gives the entity
    /// its own copy of the effect list. The entity starts in the winding-up phase. Projectile
    /// params are cleared after one use, so the next attack has none unless StartAttack supplies
    /// them again.
    /// </summary>
    protected virtual AttackEntity SetupAttackEntity()
    {
      AttackEntity attackEntity = CreateAttackEntity.Empty()
        .WithNewId()
        .AddProducer(_overridenProducer ?? Parent.Affectable)
        .AddRipostable(_overridenRipostable ?? Parent)
        .AddFrontOrder(Parent.Order)
        .AddParryCheckDuration(ActiveParryCheckDuration)
        .AddWorldPosition(RandomPositionWithinHeroBody())
        .AddDamage(Monster.CalculateDamage())
        .AddElement(Element.Physical)
        .AddOrigin(ActiveDamageOrigin)
        .AddStrikeSpritesPath(Monster.HitSpritesPath)
        .Do(x => x.ReplaceEffects(_activeAttackEffects.ToList()), !_activeAttackEffects.IsNullOrEmpty())
        .Do(x => x.ReplaceAttackProjectile(_activeAttackProjectileParams), _activeAttackProjectileParams != null)
        .Do(x => x.isAttackProjectileGuaranteed = true, _activeAttackProjectileParams?.IsGuaranteed ?? false)
        .Do(x => x.ReplaceParryFxScale(RescaleParryFx), RescaleParryFx > 0f)
        .With(x => x.isSimpleAttack = true)
        .With(x => x.isWindingUp = true);
      _activeAttackProjectileParams = null;
      AddPerilousComponentsIfNeeded(attackEntity);
      return attackEntity;
    }

    /// <summary>
    /// Perilous params override the parry window and append their effects to any already on the
    /// entity, or become the whole effect list when there were none.
    /// </summary>
    private void AddPerilousComponentsIfNeeded(AttackEntity attackEntity)
    {
      if (_perilousAttackParams != null)
      {
        attackEntity.ReplaceParryCheckDuration(_perilousAttackParams.ParryCheckDuration)
          .With(x => x.isPerilous = true)
          .ReplaceEffects(attackEntity.hasEffects
            ? attackEntity.Effects.SafeAddRange(_perilousAttackParams.Effects.ToList())
            : _perilousAttackParams.Effects);
        _perilousAttackParams = null;
      }
    }

    /// <summary>
    /// Moves the attack from winding up to checking parry, and skips this when IsSafeEnabled
    /// reports false for the current attack entity.
    /// </summary>
    private void ParryCheck()
    {
      if (!_attackEntity.IsSafeEnabled())
      {
        return;
      }

      HitImpact.EnsureActive();
      _attackEntity.isWindingUp = false;
      _attackEntity.isCheckingParry = true;
    }

    /// <summary>
    /// Higher Swiftness shortens the lead time: timing 0.6 with Swiftness 1.5 gives 0.4, used as
    /// both the timing value and the delay. The entity is separate from the attack entity and sits
    /// at the HitImpact position.
    /// </summary>
    private void BeforeParryCheck(float timing)
    {
      float adjustedPhase = timing / Monster.MainStats[StatsMain.Swiftness].Effective;
      CreateAttackEntity.Empty()
        .AddBeforeParryCheckTiming(adjustedPhase)
        .AddDelay(adjustedPhase)
        .AddWorldPosition(_hitImpact.transform.position);
    }

    /// <summary>
    /// Unsubscribes the OnStart handlers and drops the producer overrides, effects and projectile
    /// params so later attacks start without them.
    /// </summary>
    public override void CleanUp()
    {
      base.CleanUp();
      Monster.Interrupted -= Interrupt;
      Conductor.ParryFramesCallback -= ParryCheck;
      Conductor.BeforeParryCheckCallback -= BeforeParryCheck;
      _attackEntity.SafeDestroy();
      _attackEntity = null;
      _overridenProducer = null;
      _activeAttackEffects = null;
      _activeAttackProjectileParams = null;
      _overridenRipostable = null;
      if (_hitImpact != null)
      {
        Conductor.AttackActiveFrameStartCallback -= ActivateAttack;
      }
    }

    /// <summary>
    /// The two lists are assigned by reference, so the copy and this module share them;
    /// RescaleParryFx and runtime state are not copied.
    /// </summary>
    public virtual void CopyTo(GameObject other)
    {
      var newBehaviour = other.AddComponent<AttackBehaviour>();
      newBehaviour.ParryCheckDurations = ParryCheckDurations;
      newBehaviour.DamageOrigins = DamageOrigins;
    }
  }
}
