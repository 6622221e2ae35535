/*
 * Registers five effect imprints on the repository for a boss-side hero. Three are damage effects
 * that strengthen when the target carries a matching damage-over-time status. One is a permanent,
 * stacking max-HP reduction, and one is a chance-based auto-parry that cancels incoming attacks
 * aimed at the producer's target. The parry path also calls CreateShieldParry, which briefly shows
 * a pooled visual at the attack's position and returns it to the pool after a delay.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData;
using EntityIds = Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero;
using Common;
using Common.Extensions;
using Entitas;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;

namespace CodeBase.StaticData.Repositories.Effects
{
  public class FirstHero
  {
    public static void AddTo(EffectRepository repo)
    {
      repo.AddImprint(EntityIds.EffectTypeId.DamageAmplifiedByRadiance, new EffectImprint(EntityIds.EffectKind.RadianceDamage)
      {
        Category = EffectCategory.Negative,
        Targeting = EffectTargeting.SetsExternally,
        Element = Element.Radiance,
        EffectValue = 300,
        SecondaryValue = 1.5f,
        Aoe = 300,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // The radiance bonus is additive and scales with the dot: 300 plus 1.5 times its value,
          // so a dot value of 40 gives 360.
          float damage = self.EffectValue;

          EffectEntity status = self.Target.Status(EntityIds.EffectKind.RadianceDot);

          if (status != null)
          {
            damage += self.SecondaryValue * status.EffectValue;
          }

          CreateAffectionEntity.AsAffectionOf(self)
            .AddProducer(self.Producer)
            .AddTarget(self.Target)
            .AddDamageDealt(damage)
            .ReplaceElement(Element.Radiance)
            .isEffectDamage = true;

          return self.EffectId.AsProcessed().AsList();
        }
      });
      
      repo.AddImprint(EntityIds.EffectTypeId.DamageAmplifiedByBurn, new EffectImprint(EntityIds.EffectKind.FireDamage)
      {
        Category = EffectCategory.Negative,
        Targeting = EffectTargeting.SetsExternally,
        Element = Element.Fire,
        EffectValue = 300,
        SecondaryValue = 1.5f,
        Aoe = 300,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          float damage = self.EffectValue;

          // Only the presence of a FireDot-kind status matters here, not its value. Damage becomes
          // 300 × 1.5 = 450 with default values.
          if (self.Target.HasStatusOfKind(EntityIds.EffectKind.FireDot))
          {
            damage *= self.SecondaryValue;
          }

          CreateAffectionEntity.AsAffectionOf(self)
            .AddProducer(self.Producer)
            .AddTarget(self.Target)
            .AddDamageDealt(damage)
            .ReplaceElement(Element.Fire)
            .isEffectDamage = true;

          return self.EffectId.AsProcessed().AsList();
        }
      });
      
      repo.AddImprint(EntityIds.EffectTypeId.DamageAmplifiedByBleed, new EffectImprint(EntityIds.EffectKind.BloodDamage)
      {
        Category = EffectCategory.Negative,
        Targeting = EffectTargeting.SetsExternally,
        Element = Element.Blood,
        EffectValue = 300,
        Aoe = 300,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          float damage = self.EffectValue;

          // The multiplier is the literal 1.5 rather than SecondaryValue, which this imprint does
          // not set.
          if (self.Target.HasStatusOfKind(EntityIds.EffectKind.BloodDot))
          {
            damage *= 1.5f;
          }

          CreateAffectionEntity.AsAffectionOf(self)
            .AddProducer(self.Producer)
            .AddTarget(self.Target)
            .AddDamageDealt(damage)
            .ReplaceElement(Element.Blood)
            .isEffectDamage = true;

          return self.EffectId.AsProcessed().AsList();
        }
      });
      
      repo.AddImprint(EntityIds.EffectTypeId.StackableDecreaseMaxHp, new EffectImprint(EntityIds.EffectKind.FixedStatChange)
      {
        Category = EffectCategory.Negative,
        Targeting = EffectTargeting.SetsExternally,
        Element = Element.Meta,
        EffectValue = -30,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // Invulnerable targets get nothing. Each other call applies another permanent
          // AddHpIncrease status with a value of -30.
          if (!self.Target.State.IsInvulnerable)
          {
            // The applier id passed is int.MinValue rather than self.EffectId, and the category is
            // forced to Negative on the applied status.
            StatusBuilder.ApplyStatus(EffectDescription.FromId(EntityIds.EffectTypeId.AddHpIncrease), self.Producer, self.Target, int.MinValue)
              .ReplaceEffectValue(self.EffectValue)
              .ReplaceCategory(EffectCategory.Negative)
              .With(x =>
              {
                x.isPermanent = true;
              });
          }
          
          return self.EffectId.AsProcessed().AsList();
        }
      });
      
      repo.AddImprint(EntityIds.EffectTypeId.AutoParry, new EffectImprint(EntityIds.EffectKind.AutoParry)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.Producer,
        Element = Element.Meta,
        EffectValue = 0.5f,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
        {
          // All three checks must pass: the initiator comes from an attack, self has a real target
          // rather than EmptyTarget.Instance, and at least one damage affection in the initiator's
          // OnTarget list hits that same target.
          if (!initiator.hasAttackLink)
          {
            return false;
          }
          if (!self.hasTarget || self.Target == EmptyTarget.Instance)
          {
            return false;
          }
          return initiatorAffections.OnTarget.Any(damageAffection => damageAffection.hasDamageDealt && damageAffection.Target == self.Target);
        },
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // These are the same damage affections the prerequisite checked for, so the loop always
          // has at least one entry when Affect runs after a satisfied prerequisite.
          var damageAffections = initiatorAffections.OnTarget.Where(damage => damage.hasDamageDealt && damage.Target == self.Target);
          var processedEffects = new List<ProcessedEffect>();
          
          foreach (var damageAffection in damageAffections)
          {
            // Each matching damage affection rolls separately against EffectValue, which is 0.5 by
            // default.
            if (self.EffectValue.Roll())
            {
              // The attack is resolved by the initiator's attack link id. If it is no longer
              // found, the roll succeeds but nothing is parried.
              var attack = StaticCleaners.AttackContext().GetEntityWithId(initiator.attackLink.Id);

              if (attack != null)
              {
                CreateShieldParry(attack, self.Producer);
                // The attack's hit position is pinned to its current position, all readiness and
                // wind-up flags are cleared, and it is marked parried. The damage affection is
                // then finished via AsFinished(20).
                attack.Do(a => a.ReplaceHitImpactPosition(a.WorldPosition))
                  .With(a => a.isReadyToDealDamage = false)
                  .With(a => a.isWindingUp = false)
                  .With(a => a.isReadyToHit = false)
                  .With(a => a.isParried = true);
                
                damageAffection.AsFinished(20);
              }              
            }
            // A processed entry linked to the affection's effect id is added whether or not the
            // roll succeeded, so every matching affection is reported.
            processedEffects.Add(self.EffectId.AsProcessed(damageAffection.effectLink.Id));
          }
          return processedEffects;
        }
      });
    }
    
    private static void CreateShieldParry(AttackEntity attackEntity, IAffectable selfProducer)
    {
      // The pool is reached through the producer's attached entity, its MinionController, and that
      // controller's FirstHeroArtifacts component. A break at any step yields null, which the next
      // check treats as no pool.
      var shieldParryPool = selfProducer.AttachedEntity()?.GameMonster is MinionController minion ? 
        minion.GetComponent<FirstHeroArtifacts>()?.ShieldParryPool : null;
      
      if (shieldParryPool.IsDestroyedOrNull())
      {
        return;
      }
      
      var shieldParry = shieldParryPool.Get().With(x => x.transform.position = attackEntity.WorldPosition);
      // The pool is checked again before Put because it may be destroyed during the delay. In that
      // case the instance is simply not returned.
      Delay.For(1, () =>
      {
        if (!shieldParryPool.IsDestroyedOrNull())
        {
          shieldParryPool.Put(shieldParry);
        }
      });
    }
  }
}
