/*
 * Registers the effect imprints for a pair of opposite charges, positive and negative, into an
 * EffectRepository. Each charge has a buildup status, a reversal gainer that adds to that status,
 * and impact, consume-damage, drop, field-discharge and on-parry effects. Impacts and parries
 * create reversal effects, and those effects raise Buildup on the target's status. Consume, drop
 * and discharge effects later read that Buildup, turn it into damage and flag the status as
 * unapplied. Several lambdas capture repo and call ImprintFor only when an effect resolves, so the
 * reversal imprints they name must already be registered by then.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.StaticData;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.BehaviourModules.Objects.Bouncing;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Gameplay.EffectProcessing.StatusEffects;
using Mechanics;
using Gameplay.Reward;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;
using EffectParams = Gameplay.EffectProcessing.EffectParams;

namespace CodeBase.StaticData.Repositories.Effects
{
  public class ElectricTwins
  {
    /// <summary>
    /// Adds every imprint in this class to repo. Apart from the two on-parry imprints, each Affect
    /// is gated on self.isInitiator, directly or through StatusBuilder.SelfIsInitiator, and each
    /// returns its own EffectId marked as processed.
    /// </summary>
    public static void AddTo(EffectRepository repo)
    {
      // The two buildup statuses start from StatusBuilder.EmptyBuildupStatus and differ only in id
      // and Fx prefab path. The stacked charge lives in the status's Buildup, which the gainer,
      // consume, drop and discharge effects read or change.
      repo.AddImprint(EffectTypeId.PositiveChargeBuildup, StatusBuilder.EmptyBuildupStatus()
        .With(x => x.Kind = EffectKind.ReversalCharge)
        .With(x => x.FxPrefabPath = "Visuals/Fx/Radiance/Radiance_Dot/ElectricFx_red")
        .With(x => x.Category = EffectCategory.Negative)
        .With(x => x.Element = Element.Fire));

      repo.AddImprint(EffectTypeId.NegativeChargeBuildup, StatusBuilder.EmptyBuildupStatus()
        .With(x => x.Kind = EffectKind.ReversalCharge)
        .With(x => x.FxPrefabPath = "Visuals/Fx/Radiance/Radiance_Dot/ElectricFx")
        .With(x => x.Category = EffectCategory.Negative)
        .With(x => x.Element = Element.Fire));


      // A gainer for PositiveChargeBuildup with a buildupMax of 100. Shock is its full-buildup
      // effect and PositiveChargeDrop is its reversal effect. StatusStays is set on the reversal
      // description of the applied status, not on the gainer itself.
      repo.AddImprint(EffectTypeId.PositiveChargeReversal,
        TwinsReversalChargeBuildupGainer(
            EffectTypeId.PositiveChargeBuildup,
        
            EffectParams.FromIdAsList(EffectTypeId.Shock),
            EffectParams.FromIdAsList(EffectTypeId.PositiveChargeDrop),
            100f
          )
          .With(x => x.AppliedStatus.Reversal.StatusStays = true)
          .With(x => x.Category = EffectCategory.Negative)
          .With(x => x.Kind = EffectKind.ReversalCharge)
          .With(x => x.Element = Element.Fire));

      // Mirrors the positive reversal, using the negative buildup status and NegativeChargeDrop.
      repo.AddImprint(EffectTypeId.NegativeChargeReversal,
        TwinsReversalChargeBuildupGainer(
            EffectTypeId.NegativeChargeBuildup,

            EffectParams.FromIdAsList(EffectTypeId.Shock),
            EffectParams.FromIdAsList(EffectTypeId.NegativeChargeDrop),
            100f
          )
          .With(x => x.AppliedStatus.Reversal.StatusStays = true)
          .With(x => x.Category = EffectCategory.Negative)
          .With(x => x.Kind = EffectKind.ReversalCharge)
          .With(x => x.Element = Element.Fire));


      // An impact whose EffectValue of 50 is handed to the reversal effect it spawns. Each hit on
      // the player therefore adds 50 to the player's positive buildup, so two hits take an empty
      // status to the buildupMax of 100.
      repo.AddImprint(EffectTypeId.PositiveChargeImpact,
        new EffectImprint(EffectKind.TwinBossCharge)
        {
          EffectValue = 50f,
          Category = EffectCategory.Negative,
          Element = Element.Fire,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
            self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // Damage and charge are applied only when the target is the player. Any other target
            // skips this block.
            if (self.Target == Player.Get)
            {
              // Deals a flat 30 electric effect damage. The element falls back to Meta when the
              // impact has no Element component.
              CreateAffectionEntity.AsAffectionOf(self)
                .AddProducer(self.Producer)
                .AddTarget(self.Target)
                .AddDamageDealt(30f)
                .AddFxPrefabPath("Visuals/Fx/Lightning/fx_hero_shock")
                .ReplaceElement(self.hasElement ? self.Element : Element.Meta)
                .With(x => x.isElectric = true)
                .isEffectDamage = true;

              // The reversal is created from this impact's producer onto its target.
              // ReplaceEffectValue overrides the gainer's default increase of 1 with this impact's
              // value.
              CreateEffectEntity.AsEffect(repo.ImprintFor(EffectTypeId.PositiveChargeReversal),
                  self.Producer, self.Target, true)
                .ReplaceEffectValue(self.EffectValue);
            }

            // A NegativeTwin monster struck by the positive impact gets a 10-second
            // IncreaseSwiftnessPercentage status with value 1. Duration and TimeLeft are both set,
            // so the timer starts full.
            if (self.Target is Monster { TypeId: MonsterTypeId.NegativeTwin })
            {
              StatusBuilder.ApplyStatus(EffectTypeId.IncreaseSwiftnessPercentage, self.Target, self)
                .ReplaceDuration(10f)
                .ReplaceTimeLeft(10f)
                .ReplaceEffectValue(1f);
            }

            return self.EffectId.AsProcessed().AsList();
          }
        }
          .With(x => x.Category = EffectCategory.Negative)
          .With(x => x.Element = Element.Fire)
      );

      // Mirrors the positive impact for the player case and passes its own EffectValue to
      // NegativeChargeReversal. It has no monster branch.
      repo.AddImprint(EffectTypeId.NegativeChargeImpact,
        new EffectImprint(EffectKind.TwinBossCharge)
        {
          Category = EffectCategory.Negative,
          Element = Element.Fire,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
            self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            if (self.Target == Player.Get)
            {
              CreateAffectionEntity.AsAffectionOf(self)
                .AddProducer(self.Producer)
                .AddTarget(self.Target)
                .AddDamageDealt(30f)
                .AddFxPrefabPath("Visuals/Fx/Lightning/fx_hero_shock")
                .ReplaceElement(self.hasElement ? self.Element : Element.Meta)
                .With(x => x.isElectric = true)
                .isEffectDamage = true;

              CreateEffectEntity.AsEffect(repo.ImprintFor(EffectTypeId.NegativeChargeReversal),
                  self.Producer, self.Target, true)
                .ReplaceEffectValue(self.EffectValue);
            }

            return self.EffectId.AsProcessed().AsList();
          }
        }
      );

      // Spends the target's negative charge as damage: 25 plus Buildup times EffectValue. For
      // example, Buildup 40 gives 25 + 40 × 2 = 105, while a target with no such status takes only
      // the flat 25.
      repo.AddImprint(EffectTypeId.NegativeChargeConsumeDamage,
        new EffectImprint(EffectKind.TwinBossCharge)
        {
          EffectValue = 2f,
          Category = EffectCategory.Negative,
          Element = Element.Fire,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
            self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            EffectEntity buildup = self.Target.Status(EffectTypeId.NegativeChargeBuildup, false);

            float damage;

            if (buildup != null)
            {
              damage = 25f +
                       buildup.Buildup * self.EffectValue;
              // Flags the status as unapplied after its Buildup has been read, so this hit spends
              // the charge.
              buildup.isUnapplied = true;
            }
            else
            {
              damage = 25f;
            }

            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddDamageDealt(damage)
              .ReplaceElement(self.hasElement ? self.Element : Element.Meta)
              .With(x => x.isElectric = true)
              .AddFxPrefabPath("Visuals/Fx/Lightning/fx_hero_shock")
              .isEffectDamage = true;


            return self.EffectId.AsProcessed().AsList();
          }
        }
      );

      // The same formula as the negative consume, but it reads and spends the positive buildup.
      repo.AddImprint(EffectTypeId.PositiveChargeConsumeDamage,
        new EffectImprint(EffectKind.TwinBossCharge)
        {
          EffectValue = 2f,
          Category = EffectCategory.Negative,
          Element = Element.Fire,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
            self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            EffectEntity buildup = self.Target.Status(EffectTypeId.PositiveChargeBuildup, false);

            float damage;

            if (buildup != null)
            {
              damage = 25f +
                       buildup.Buildup * self.EffectValue;
              buildup.isUnapplied = true;
            }
            else
            {
              damage = 25f;
            }

            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddDamageDealt(damage)
              .ReplaceElement(self.hasElement ? self.Element : Element.Meta)
              .With(x => x.isElectric = true)
              .AddFxPrefabPath("Visuals/Fx/Lightning/fx_hero_shock")
              .isEffectDamage = true;

            return self.EffectId.AsProcessed().AsList();
          }
        }
      );

      // Spawns a PassingProjectile orb at the effect's WorldPosition without needing a target. It
      // is then given this effect's producer.
      repo.AddImprint(EffectTypeId.PositiveBallLightning,
        new EffectImprint(EffectKind.Lightning)
        {
          Category = EffectCategory.Negative,
          Element = Element.Fire,
          AffectingWithoutTarget = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
            self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            PassingProjectile bouncer =
              Assets.CodeBase.Infrastructure.Injected.Instantiate<PassingProjectile>(
                ResourceManager.Get<PassingProjectile>("Gameplay/Enemies/Challenge/electricTwins/positive/orb/PositiveElectricOrb"),
                self.WorldPosition, Quaternion.identity);

            bouncer.SetProducer(self.Producer);
            // Random.Range(0,1) > 0.5 picks one of two launch vectors with about even odds: (-0.5,
            // 1) or (0.75, -0.75).
            bouncer.GetComponent<BouncingProjectileMovement>().Launch(UnityEngine.Random.Range(0f, 1f) > .5f
              ? new Vector2(-.5f, 1)
              : new Vector2(0.75f, -0.75f));
            
            Assets.Entitas.CreateEntity.AsCameraShake();

            return self.EffectId.AsProcessed().AsList();
          }
        });

      // Reads the charge from the producer, not the target, and turns it into an explosion at the
      // effect's position. For example, Buildup 100 × 15 gives a damage value of 1500. The status
      // is flagged unapplied whatever the target is.
      repo.AddImprint(EffectTypeId.PositiveChargeDrop,
        new EffectImprint(EffectKind.Lightning)
        {
          EffectValue = 15f,
          Category = EffectCategory.Negative,
          Element = Element.Fire,
          AffectingWithoutTarget = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
            self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            EffectEntity effectEntity = self.Producer.Status(EffectTypeId.PositiveChargeBuildup, false);
            if (effectEntity != null)
            {
              var damage = effectEntity.Buildup * self.EffectValue;

              effectEntity.isUnapplied = true;
              
              // Against a PositiveTwin monster the damage drops to 0, but the explosion is still
              // created. The zero damage then selects the Charge_Red prefab instead of
              // ChargeRelieve_Red. A Buildup of 0 takes the same path.
              if (self.Target is Monster { TypeId: MonsterTypeId.PositiveTwin } twin)
              {
                damage = 0;
              }
              
              // Creates ChargeDropExplosion from the producer at the effect's position, passing
              // the computed damage and 200.
              CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.ChargeDropExplosion),
                  self.Producer, true, (Vector2)self.WorldPosition, damage, 200)
                .ReplaceFxPrefabPath(damage > 0
                  ? "Gameplay/Enemies/Challenge/electricTwins/VFX/ChargeRelieve/ChargeRelieve_Red"
                  : "Visuals/Fx/electricCharge/Charge_Red");
              Assets.Entitas.CreateEntity.AsCameraShake();
            }

            return self.EffectId.AsProcessed().AsList();
          }
        });

      // Mirrors PositiveChargeDrop, with the negative buildup, NegativeTwin as the zero-damage
      // target and blue prefabs.
      repo.AddImprint(EffectTypeId.NegativeChargeDrop,
        new EffectImprint(EffectKind.Lightning)
        {
          EffectValue = 15f,
          Category = EffectCategory.Negative,
          Element = Element.Fire,
          AffectingWithoutTarget = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
            self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            EffectEntity effectEntity =
              self.Producer.Status(EffectTypeId.NegativeChargeBuildup, false);
            if (effectEntity != null)
            {
              var damage = effectEntity.Buildup * self.EffectValue;

              effectEntity.isUnapplied = true;
              
              if (self.Target is Monster { TypeId: MonsterTypeId.NegativeTwin } twin)
              {
                damage = 0;
              }
              
              CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.ChargeDropExplosion),
                  self.Producer, true, (Vector2)self.WorldPosition, damage, 200)
                .ReplaceFxPrefabPath(damage > 0
                  ? "Gameplay/Enemies/Challenge/electricTwins/VFX/ChargeRelieve/ChargeRelieve_Blue"
                  : "Visuals/Fx/electricCharge/Charge_Blue");
              Assets.Entitas.CreateEntity.AsCameraShake();
            }

            return self.EffectId.AsProcessed().AsList();
          }
        });

      // The positive field discharge spends the target's negative buildup, not its positive one,
      // over an Aoe of 200. Discharge decides whether any damage or visuals follow.
      repo.AddImprint(EffectTypeId.PositiveFieldDischargeLightning,
        new EffectImprint(EffectKind.Lightning)
        {
          Category = EffectCategory.Negative,
          Element = Element.Fire,
          Aoe = 200,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
            self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            Discharge(EffectTypeId.NegativeChargeBuildup, self,
              "Gameplay/Enemies/Challenge/electricTwins/fieldDischarge/DischargeLightning_blue",
              "Visuals/Fx/electricCharge/Charge_Red");

            return self.EffectId.AsProcessed().AsList();
          }
        });

      // The negative field discharge, in turn, spends the target's positive buildup.
      repo.AddImprint(EffectTypeId.NegativeFieldDischargeLightning,
        new EffectImprint(EffectKind.Lightning)
        {
          Category = EffectCategory.Negative,
          Element = Element.Fire,
          Aoe = 200,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
            self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            Discharge(EffectTypeId.PositiveChargeBuildup, self,
              "Gameplay/Enemies/Challenge/electricTwins/fieldDischarge/DischargeLightning_red",
              "Visuals/Fx/electricCharge/Charge_Blue");

            return self.EffectId.AsProcessed().AsList();
          }
        });

      // Targeting is set externally. It deals EffectValue (1 by default) as electric damage, but
      // only to the player. Other targets produce no affection but are still reported as
      // processed.
      repo.AddImprint(EffectTypeId.ElectricTwinLightningDamage,
        new EffectImprint(EffectKind.Damage)
        {
          Category = EffectCategory.Negative,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Fire,
          EffectValue = 1,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
            self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            if (self.Target == Player.Get)
            {
              CreateAffectionEntity.AsAffectionOf(self)
                .AddProducer(self.Producer)
                .AddTarget(self.Target)
                .AddDamageDealt(self.EffectValue)
                .ReplaceElement(self.hasElement ? self.Element : Element.Meta)
                .With(x => x.isElectric = true)
                .AddFxPrefabPath("Visuals/Fx/Lightning/fx_hero_shock")
                .isEffectDamage = true;
            }

            return self.EffectId.AsProcessed().AsList();
          }
        });

      // Fires on a parry entity that has a producer. The reversal is created only when that parry
      // targeted this effect's producer. It then charges the parry's producer with 10 positive
      // buildup, sent from this effect's producer.
      repo.AddImprint(EffectTypeId.PositiveChargeOnParry,
        new EffectImprint(EffectKind.TwinBossCharge)
        {
          EffectValue = 10,
          Category = EffectCategory.Negative,
          Targeting = EffectTargeting.Producer,
          Element = Element.Meta,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
            initiator.isParry && initiator.hasProducer,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            if (initiator.Target == self.Producer)
            {
              CreateEffectEntity.AsEffect(repo.ImprintFor(EffectTypeId.PositiveChargeReversal),
                  self.Producer, initiator.Producer, true)
                .ReplaceEffectValue(self.EffectValue);
            }

            return self.EffectId.AsProcessed().AsList();
          }
        });

      // Mirrors PositiveChargeOnParry with NegativeChargeReversal.
      repo.AddImprint(EffectTypeId.NegativeChargeOnParry,
        new EffectImprint(EffectKind.TwinBossCharge)
        {
          EffectValue = 10,
          Category = EffectCategory.Negative,
          Targeting = EffectTargeting.Producer,
          Element = Element.Meta,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
            initiator.isParry && initiator.hasProducer,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            if (initiator.Target == self.Producer)
            {
              CreateEffectEntity.AsEffect(repo.ImprintFor(EffectTypeId.NegativeChargeReversal),
                  self.Producer, initiator.Producer, true)
                .ReplaceEffectValue(self.EffectValue);
            }

            return self.EffectId.AsProcessed().AsList();
          }
        });
    }

    /// <summary>
    /// Spends the target's status for chargeBuildupId. With Buildup at 2 or less the status is only
    /// flagged unapplied: no damage, lightning, sound or shake.
    /// </summary>
    private static void Discharge(EffectTypeId chargeBuildupId,
      EffectEntity self, string fxPrefabPath, string weakFxPrefabPath)
    {
      EffectEntity buildup = self.Target.Status(chargeBuildupId, false);
      if (buildup != null)
      {
        if (buildup.Buildup <= 2)
        {
          buildup.isUnapplied = true;
        }
        else
        {
          // factor is the fill ratio of the status. For example, Buildup 60 of a BuildupMax of 100
          // gives factor 0.6 and dmg 30, while Buildup 10 gives 0.1 and 5.
          float factor = buildup.Buildup / buildup.BuildupMax;
          float dmg = buildup.Buildup / 2;

          buildup.isUnapplied = true;
          
          // Above a factor of 0.2 the hit is placed at the floor position below the target's
          // appearance, otherwise at its transform position. At exactly 0.2 this uses the
          // transform position, yet the shake below is the full one.
          CreateAffectionEntity.AsAffectionOf(self)
            .AddProducer(self.Producer)
            .AddTarget(self.Target)
            .AddWorldPosition(factor > .2f
              ? self.Target.Appearance.Bottom.NearestFloorPosition()
              : self.Target.Appearance.transform.position)
            .AddDamageDealt(dmg)
            .AddFxPrefabPath("Visuals/Fx/Lightning/fx_hero_shock")
            .With(x => x.isElectric = true)
            .ReplaceElement(Element.Fire)
            .isEffectDamage = true;

          // The lightning prefab named by fxPrefabPath is spawned at the floor position below the
          // hero, activated, and then given the cursor transform and the target to follow.
          OrbLightning lightning =
            Assets.CodeBase.Infrastructure.Injected.Instantiate<OrbLightning>(
              ResourceManager.Get<OrbLightning>(fxPrefabPath),
              Assets.CodeBase.Common.Game.Hero.Bottom.NearestFloorPosition(), Quaternion.identity);
          lightning.ActivateGameObject();
          lightning.Follow(Assets.CodeBase.View.UI.Cursor.Transform, self.Target);

          // A weak discharge, below 0.2, gets the light camera shake. Anything else gets the
          // normal shake.
          if (factor < .2f)
          {
            Assets.Entitas.CreateEntity.AsLightCameraShake();
          }
          else
          {
            Assets.Entitas.CreateEntity.AsCameraShake();
          }

          // The sound and the final camera shake run for every discharge that passed the Buildup
          // check.
          Assets.CodeBase.Common.Game.Sound.PlayOnce("Common/SoundFx/spells/lightning");
          Assets.Entitas.CreateEntity.AsCameraShake();
        }
      }
    }

    /// <summary>
    /// Builds a StatusBuildupGain imprint whose AppliedStatus carries a BuildupDescription (max,
    /// tick, full-buildup effects) and a ReversalDescription. Period is set only when the period
    /// passed in is above 0, through With's condition argument. EffectValue is the per-hit
    /// increase, and callers override it per effect.
    /// </summary>
    private static EffectImprint
      TwinsReversalChargeBuildupGainer(EffectTypeId statusId,
          List<EffectParams> fullBuildupEffects, List<EffectParams> reversalEffects,
          float buildupMax,
          float period = 0, float initialBuildupOverride = -1, float buildupIncrease = 1,
          float buildupTick = 1) =>
      new EffectImprint(EffectKind.StatusBuildupGain)
      {
        EffectValue = buildupIncrease,
        InitialBuildup = initialBuildupOverride,
        Targeting = EffectTargeting.SetsExternally,
        AppliedStatus = EffectDescription.FromId(statusId)
          .With(x => x.Buildup = new BuildupDescription(buildupMax, buildupTick, fullBuildupEffects))
          .With(x => x.Reversal = new ReversalDescription(reversalEffects))
          .With(x => x.Effect.Period = period, period > 0),

        PrerequisitesSatisfied = StatusBuilder.SelfIsInitiator,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // The status is looked up on the initiator's target rather than on self.Target.
          EffectEntity existing = initiator.Target.Status(statusId, false);
          if (existing == null)
          {
            // A new status takes the initial buildup when the effect has one, otherwise
            // EffectValue. The gainer's icon is copied only when it has one.
            self.AppliedStatus.ApplyStatus(self.Producer, initiator.Target, self.EffectId)
              .ReplaceBuildup(self.hasInitialBuildup ? self.InitialBuildup : self.EffectValue)
              .With(x => x.ReplaceIconPath(self.IconPath), self.hasIconPath);
          }
          else
          {
            // An existing status grows by EffectValue, for example 50 + 50 = 100. Nothing here
            // clamps the sum to buildupMax.
            existing.ReplaceBuildup(existing.Buildup + self.EffectValue);
          }

          return self.EffectId.AsProcessed().AsList();
        }
      };

    /// <summary>
    /// Maps each charge buildup id to the other one. Any other id maps to EffectTypeId.None.
    /// </summary>
    private static EffectTypeId OppositeChargeBuildup(EffectTypeId chargeBuildup) =>
      chargeBuildup switch
      {
        EffectTypeId.PositiveChargeBuildup => EffectTypeId.NegativeChargeBuildup,
        EffectTypeId.NegativeChargeBuildup => EffectTypeId.PositiveChargeBuildup,

        _ => EffectTypeId.None
      };
  }
}
