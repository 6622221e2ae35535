/*
 * Registers the element spider boss effects in the effect repository and holds the static helpers
 * those effects call while they run. Fire, ice and poison buildup gainers each name a matching
 * burst in their params, and each burst applies permanent stacking buffs and debuffs and switches
 * shared burst flags on the boss entity. The flags decide what happens on the next burst: fire and
 * poison bursts create a poison explosion if the other of the two is already active, and the
 * explosion clears both sets of stacks and recomputes the flags from what is left. Ice bursts
 * switch off fire, self-freeze the spider and arm an on-hit freeze buildup status that only works
 * while the ice flag is set.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.Entitas;
using CodeBase.Settings;
using CodeBase.StaticData.Repositories.Effects;
using Common.EntityIndices;
using Gameplay.Bosses.Challenge.ElementSpider;
using Assets.CodeBase.Gameplay.Mechanics;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EffectId = Assets.CodeBase.StaticData.EntityIds.EffectTypeId;
using EffectKind = Assets.CodeBase.StaticData.EntityIds.EffectKind;

namespace StaticData.Repositories.Effects
{
  /// <summary>
  /// Every member is static. Boss state lives on the unique element spider game entity and its
  /// ElementSpiderBehaviour component, not on this class.
  /// </summary>
  public static class ElementSpider
  {
    /// <summary>
    /// Shared scratch list filled by GetEntities in UnapplySpiderStatusAllStacks. Every call reuses
    /// it, so its contents are only meaningful during one loop.
    /// </summary>
    private static readonly List<EffectEntity> _statusBuffer = new List<EffectEntity>(16);

    /// <summary>
    /// Each AddImprint call binds one EffectId to its imprint, so the repository must not already
    /// hold these ids.
    /// </summary>
    public static void AddTo(Assets.CodeBase.StaticData.Repositories.EffectRepository repo)
    {
      // Fire buildup gainer: it applies SpiderFireBuildupStatus and passes SpiderFireBurst as its
      // params list. The ice and poison gainers below use the same numbers and differ only in ids
      // and element.
      repo.AddImprint(EffectId.SpiderFireBuildup, StatusBuilder
        .StatusBuildupGainer(
            EffectId.SpiderFireBuildupStatus,
            EffectParams.FromIdAsList(EffectId.SpiderFireBurst),
            buildupMax: 100,
            period: -1,
            buildupIncrease: 15,
            initialBuildupOverride: 15,
            buildupTick: 1)
        .With(x =>
        {
          x.Category = EffectCategory.Negative;
        })
        .With(x =>
        {
          x.Element = Element.Fire;
        })
      );

      repo.AddImprint(EffectId.SpiderIceBuildup, StatusBuilder
        .StatusBuildupGainer(
            EffectId.SpiderIceBuildupStatus,
            EffectParams.FromIdAsList(EffectId.SpiderIceBurst),
            buildupMax: 100,
            period: -1,
            buildupIncrease: 15,
            initialBuildupOverride: 15,
            buildupTick: 1)
        .With(x =>
        {
          x.Category = EffectCategory.Negative;
        })
        .With(x =>
        {
          x.Element = Element.Ice;
        })
      );

      repo.AddImprint(EffectId.SpiderPoisonBuildup, StatusBuilder
        .StatusBuildupGainer(
            EffectId.SpiderPoisonBuildupStatus,
            EffectParams.FromIdAsList(EffectId.SpiderPoisonBurst),
            buildupMax: 100,
            period: -1,
            buildupIncrease: 15,
            initialBuildupOverride: 15,
            buildupTick: 1)
        .With(x =>
        {
          x.Category = EffectCategory.Negative;
        })
        .With(x =>
        {
          x.Element = Element.Poison;
        })
      );

      // Fire burst. Its prerequisite lets it act only when the entity is the initiator, as with
      // every other prerequisite here that tests isInitiator.
      repo.AddImprint(EffectId.SpiderFireBurst, new EffectImprint(EffectKind.ApplyEffect)
        {
          Targeting = EffectTargeting.SetsExternally,
          Category = EffectCategory.Negative,
          Element = Element.Fire,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections)
              => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateEntity
              .AsEffectFx("Gameplay/Enemies/Challenge/element_spider/ES_Burst/ES_FireBurst", self.Target.Appearance.NailedFxParent().position);

            // The target is interrupted on fire and poison bursts but not on ice bursts.
            self
              .Target
              .Interrupt();

            // Fire and ice exclude each other: each burst sets its own flag and clears the
            // other's, while the poison flag is left alone.
            SpiderEntity().isUnderFireBurst = true;
            SpiderEntity().isUnderIceBurst = false;
            // Fire stacks are added before ice stacks are removed; UnapplyIceBurstStatuses removes
            // one SpiderFreezeBuildupOnHit status, which disarms freeze-on-hit.
            ApplyFireBurstStatuses(self);
            UnapplyIceBurstStatuses(self);

            // Burn on the target with value 30, amplification 30, duration 8 and time left 8.
            StatusBuilder
              .ApplyStatus(EffectId.Burn, self.Target, self)
              .ReplaceEffectValue(30)
              .ReplaceValueAmplification(30)
              .ReplaceDuration(8)
              .ReplaceTimeLeft(8);

            // Only the poison flag is checked here. The fire flag set just above does not affect
            // this call, so an explosion needs an earlier poison burst whose flag is still set.
            ExplodeWhenPoisonBurstIsOn(self, out var exploded);
            if (exploded)
              SpiderSevereHitAndEnrage(self);
            else
              SpiderTakeBurstHitAndEnrage(self);

            // Each Affect in this file returns its own id marked as processed.
            return self.EffectId.AsProcessed().AsList();
          },
        }
      );

      // Ice burst. Unlike the fire and poison bursts, it creates no explosion and does not
      // interrupt the target.
      repo.AddImprint(EffectId.SpiderIceBurst, new EffectImprint(EffectKind.ApplyEffect)
        {
          Targeting = EffectTargeting.SetsExternally,
          Category = EffectCategory.Positive,
          Element = Element.Ice,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections)
              => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateEntity
              .AsEffectFx("Gameplay/Enemies/Challenge/element_spider/ES_Burst/ES_FrostBurst", self.Target.Appearance.NailedFxParent().position);

            SpiderEntity().isUnderIceBurst = true;
            SpiderEntity().isUnderFireBurst = false;
            ApplyIceBurstStatuses(self);
            // The ice burst clears every fire stack at once, while only a single swiftness stack
            // is taken away by the next call.
            UnapplyFireBurstStatuses(self, clearAllStacks: true);
            UnapplySpiderStatus(self, EffectId.IncreaseSwiftnessPercentage);
            SpiderActivateIceBurstVisuals(self);

            return self.EffectId.AsProcessed().AsList();
          },
        }
      );

      // Poison burst. It does not clear the fire flag, which is what lets the fire check below
      // trigger an explosion.
      repo.AddImprint(EffectId.SpiderPoisonBurst, new EffectImprint(EffectKind.ApplyEffect)
        {
          Targeting = EffectTargeting.SetsExternally,
          Category = EffectCategory.Positive,
          Element = Element.Poison,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections)
              => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateEntity
              .AsEffectFx("Gameplay/Enemies/Challenge/element_spider/ES_Burst/ES_PoisonBurst", self.Target.Appearance.NailedFxParent().position);

            self
              .Target
              .Interrupt();

            // The flag is set before the fire check so that the explosion, when it runs, sees
            // poison as active until it recomputes the flags.
            SpiderEntity().isUnderPoisonBurst = true;
            ApplyPoisonBurstStatuses(self);

            // Mirror of the fire burst's check: an explosion needs the fire flag from an earlier
            // fire burst.
            ExplodeWhenFireBurstIsOn(self, out var exploded);
            if (exploded)
              SpiderSevereHitAndEnrage(self);
            else
              SpiderTakeBurstHitAndEnrage(self);

            return self.EffectId.AsProcessed().AsList();
          },
        }
      );

      // Damage effect with a 300 area and a value of 600, created by PoisonExplosion. Its Affect
      // resets the elemental stacks and then damages the producer.
      repo.AddImprint(EffectId.SpiderPoisonExplosion, new EffectImprint(EffectKind.Damage)
        {
          Category = EffectCategory.Negative,
          Element = Element.Poison,
          Aoe = 300f,
          EffectValue = 600f,
          FxPrefabPath = "Gameplay/Enemies/Challenge/element_spider/ES_FirePoisonExp/ES_FirePoisonExp",
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections)
              => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // Both fire and poison stacks are cleared in full; only the swiftness buff is added,
            // so each explosion trades elemental stacks for one swiftness stack up to its cap.
            UnapplyFireBurstStatuses(self, clearAllStacks: true);
            UnapplyPoisonBurstStatuses(self, clearAllStacks: true);
            ApplySwiftnessIncrease(self);

            // The flags are rebuilt from the remaining stack counts rather than set to false.
            // ChangeElementalResist is the poison stack marker and ChangeAbsorption the fire one,
            // counted with the same test as CountSpiderStatusStacks.
            SpiderEntity().isUnderPoisonBurst =
                CountSpiderStatusStacks(self, EffectId.ChangeResistRadiance) > 0;

            SpiderEntity().isUnderFireBurst =
                CountSpiderStatusStacks(self, EffectId.ChangeAbsorption) > 0;

            // The producer damages itself with the explosion value, using the imprint element or
            // Unknown when it has none.
            CreateAffectionEntity
              .AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Producer)
              .AddDamageDealt(self.EffectValue)
              .ReplaceElement(self.hasElement ? self.Element : Element.Unknown)
              .isEffectDamage = true;

            return self.EffectId.AsProcessed().AsList();
          },
        }
      );

      // Empty buildup status applied by the fire gainer; the ice and poison ones below differ only
      // in element.
      repo.AddImprint(EffectId.SpiderFireBuildupStatus, StatusBuilder
        .EmptyBuildupStatus()
        .With(x =>
        {
          x.Category = EffectCategory.Negative;
        })
        .With(x =>
        {
          x.Element = Element.Fire;
        })
      );

      repo.AddImprint(EffectId.SpiderIceBuildupStatus, StatusBuilder
        .EmptyBuildupStatus()
        .With(x =>
        {
          x.Category = EffectCategory.Negative;
        })
        .With(x =>
        {
          x.Element = Element.Ice;
        })
      );

      repo.AddImprint(EffectId.SpiderPoisonBuildupStatus, StatusBuilder
        .EmptyBuildupStatus()
        .With(x =>
        {
          x.Category = EffectCategory.Negative;
        })
        .With(x =>
        {
          x.Element = Element.Poison;
        })
      );

      // On-hit status armed by the ice burst. It adds freeze buildup on a fast strike by its own
      // producer while the producer's attached entity is under ice burst.
      repo.AddImprint(EffectId.SpiderFreezeBuildupOnHit, new EffectImprint(EffectKind.OnHitEffect)
        {
          Category = EffectCategory.Positive,
          Targeting = EffectTargeting.Producer,
          Element = Element.Ice,
          EffectValue = 10f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
          {
            // Hits without an attack link, or whose attack entity is no longer in the attack
            // context, never add freeze buildup.
            if (initiator.hasAttackLink == false)
              return false;

            AttackEntity attack = StaticCleaners.AttackContext().GetEntityWithId(initiator.attackLink.Id);
            if (attack == null)
              return false;

            // Attacks on the fire leg are excluded even during ice burst.
            if (attack.hasElementalLeg && attack.ElementalLeg == ElementalLeg.Fire)
              return false;

            // All three must hold: ice flag on the producer's attached entity (null counts as
            // false), same producer as the hit, and a FastStrike origin.
            return self.Producer.AttachedEntity()?.isUnderIceBurst == true &&
                   initiator.Producer == self.Producer &&
                   initiator.hasOrigin && initiator.Origin == DamageOrigin.FastStrike;
          },

          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // Freeze buildup is not stacked on a target that is already frozen. Value, initial
            // buildup and applied status value are all set to this imprint's EffectValue, 10,
            // against a max of 100.
            if (initiator.Target.HasStatus(EffectId.Freeze) == false)
              CreateEffectEntity.AsEffect(repo
                .ImprintFor(EffectId.FreezeBuildupGainer)
                .With(x => x.EffectValue = self.EffectValue)
                .With(x => x.InitialBuildup = self.EffectValue)
                .With(x => x.AppliedStatus.Effect.Value = self.EffectValue)
                .With(x => x.AppliedStatus.Buildup.Max = 100)
                .With(x => x.AppliedStatus.Buildup.InitialBuildup = self.EffectValue),
                  self.Producer,
                  initiator.Target,
                  true)
                .ReplaceEffectValue(self.EffectValue);

            return self.EffectId.AsProcessed().AsList();
          }
        }
      );

      // Ice damage of 90 that, unlike the other imprints here, affects only the player.
      repo.AddImprint(EffectId.SpiderFreezeBuildupDamageOnFrost, new EffectImprint(EffectKind.IceDamage)
      {
        Category = EffectCategory.Negative,
        Element = Element.Ice,
        EffectValue = 90, // hardcoded value
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
          self.isInitiator,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // Any other target makes this a no-op that still reports itself as processed.
          if (self.Target != Player.Get)
            return self.EffectId.AsProcessed().AsList();

          CreateAffectionEntity
            .AsAffectionOf(self)
            .AddProducer(self.Producer)
            .AddTarget(self.Target)
            .AddDamageDealt(self.EffectValue)
            .ReplaceElement(Element.Ice)
            .isEffectDamage = true;

          // Extra freeze buildup only when the player already carries a status of kind IceDot.
          if (self.Target.HasStatusOfKind(EffectKind.IceDot))
          {
            // Fixed buildup of 25, used for value, initial buildup and applied status value,
            // against a max of 100.
            float freezeBuildup = 25;

            CreateEffectEntity.AsEffect(repo
              .ImprintFor(EffectId.FreezeBuildupGainer)
              .With(x => x.EffectValue = freezeBuildup)
              .With(x => x.InitialBuildup = freezeBuildup)
              .With(x => x.AppliedStatus.Effect.Value = freezeBuildup)
              .With(x => x.AppliedStatus.Buildup.Max = 100)
              .With(x => x.AppliedStatus.Buildup.InitialBuildup = freezeBuildup),
                self.Producer,
                self.Target,
                true);
          }
          return self.EffectId.AsProcessed().AsList();
        }
      }
    );

      // Applies SpiderSelfFreeze with duration and time left both equal to this effect's value;
      // the imprint default of 1 is replaced by SelfFreezeWithPenalty.
      repo.AddImprint(EffectId.SpiderSelfFreezeApplier, new EffectImprint(EffectKind.ApplyEffect)
        {
          Targeting = EffectTargeting.SetsExternally,
          EffectValue = 1,
          Category = EffectCategory.Negative,
          Element = Element.Meta,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections)
              => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // ReapplyStatus with excludePermanent false, so a self-freeze that is already running
            // is replaced rather than stacked.
            StatusBuilder.ReapplyStatus(
                    appliedStatus: EffectDescription.FromId(EffectId.SpiderSelfFreeze),
                    producer: self.Producer,
                    target: self.Target,
                    applierEffectId: self.EffectId,
                    excludePermanent: false)
                .ReplaceTimeLeft(self.EffectValue)
                .ReplaceDuration(self.EffectValue);

            return self.EffectId.AsProcessed().AsList();
          },
        }
      );

      // The self-freeze status itself; applying it stuns its target through an affection.
      repo.AddImprint(EffectId.SpiderSelfFreeze, new EffectImprint(EffectKind.ApplyEffect)
        {
          Targeting = EffectTargeting.SetsExternally,
          Category = EffectCategory.Negative,
          Element = Element.Meta,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections)
              => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
                .AddProducer(self.Producer)
                .AddTarget(self.Target)
                .With(x =>
                {
                  x.isStun = true;
                });

            return self.EffectId.AsProcessed().AsList();
          },
        }
      );
    }
      
      /// <summary>
      /// Adds one permanent swiftness stack to the producer, up to the behaviour's
      /// MaxSwiftnessStacks; at or above the cap nothing is added.
      /// </summary>
      private static void ApplySwiftnessIncrease(EffectEntity self)
      {
        ElementSpiderBehaviour spiderBehaviour = SpiderBehaviour(self);
        int maxStacks = spiderBehaviour.MaxSwiftnessStacks;
        // Only stacks whose producer is the producer itself count toward the cap.
        int currentStacks = CountSpiderStatusStacks(self, EffectId.IncreaseSwiftnessPercentage);
        GameplayDifficulty difficulty = spiderBehaviour.CurrentDifficulty();

        if (currentStacks < maxStacks)
        {
          StatusBuilder
            .ApplyStatus(EffectDescription.FromId(EffectId.IncreaseSwiftnessPercentage),
              self.Producer,
              self.Producer,
              applierEffectId: self.EffectId)
            .With(x=> x.isPermanent = true)
            .ReplaceEffectValue(SwiftnessChangeByDifficulty());
        }
        
        // Local function reading the difficulty captured above: 0.1 on Easy, Normal and unknown
        // values, 0.12 on Hard.
        float SwiftnessChangeByDifficulty()
        {
          switch (difficulty)
          {
            case GameplayDifficulty.Easy:
              return 0.1f;
            case GameplayDifficulty.Normal:
              return 0.1f;
            case GameplayDifficulty.Hard:
              return 0.12f;
            default:
              return 0.1f;
          }
        }
      }

    /// <summary>
    /// Adds one permanent fire stack to the producer made of three statuses, with ChangeAbsorption
    /// used as the stack counter against MaxFireStacks.
    /// </summary>
    private static void ApplyFireBurstStatuses(EffectEntity self)
    {
      int maxStacks = SpiderBehaviour(self).MaxFireStacks;
      if (CountSpiderStatusStacks(self, EffectId.ChangeAbsorption) < maxStacks)
      {
        // Min and max damage go up by 0.2 each, but only the min damage status has its icon
        // hidden.
        StatusBuilder
          .ApplyStatus(EffectDescription.FromId(EffectId.IncreaseMinDamage),
            self.Producer,
            self.Producer,
            applierEffectId: self.EffectId)
          .With(x => x.isPermanent = true)
          .With(x => x.isIconHidden = true)
          .ReplaceEffectValue(0.2f);

        StatusBuilder
          .ApplyStatus(EffectDescription.FromId(EffectId.IncreaseMaxDamage),
            self.Producer,
            self.Producer,
            applierEffectId: self.EffectId)
          .With(x => x.isPermanent = true)
          .ReplaceEffectValue(0.2f);

        // Absorption changes by -0.25 per stack; this is the status that CountSpiderStatusStacks
        // and the explosion's flag check look for.
        StatusBuilder
          .ApplyStatus(EffectDescription.FromId(EffectId.ChangeAbsorption),
            self.Producer,
            self.Producer,
            applierEffectId: self.EffectId)
          .With(x => x.isPermanent = true)
          .ReplaceEffectValue(-0.25f);
      }


    }

    /// <summary>
    /// Adds one poison stack, up to MaxPoisonStacks: a permanent resist break on the target and
    /// permanent life steal on the producer.
    /// </summary>
    private static void ApplyPoisonBurstStatuses(EffectEntity self)
    {
      ElementSpiderBehaviour spiderBehaviour = SpiderBehaviour(self);
      int maxStacks = spiderBehaviour.MaxPoisonStacks;
      // The count is taken from the producer's statuses that it produced itself, while the resist
      // break below is applied to self.Target.
      int curStacks = CountSpiderStatusStacks(self, EffectId.ChangeElementalResist);
      // Worked before the cap check, so the difficulty is read even when no stack is added.
      float resistbreak = ResistBreakByDifficulty();
      float lifeSteal = 4;
      
      if (curStacks >= maxStacks)
        return;

      // Resist break by difficulty: Easy -0.7, Normal -0.65, Hard -0.5, other values -0.65.
      StatusBuilder
        .ApplyStatus(
          EffectDescription.FromId(EffectId.ChangeElementalResist),
          self.Producer,
          self.Target,
          applierEffectId: self.EffectId)
        .ReplaceEffectValue(resistbreak)
        .With(x => x.isPermanent = true);

      StatusBuilder
        .ApplyStatus(
          EffectDescription.FromId(EffectId.AddLifeStealPerc),
          self.Producer,
          self.Producer,
          applierEffectId: self.EffectId)
        .With(x => x.isPermanent = true)
        .ReplaceEffectValue(lifeSteal);
      
      
      float ResistBreakByDifficulty()
      {
        switch (spiderBehaviour.CurrentDifficulty())
        {
          case GameplayDifficulty.Easy:
            return -0.7f;
          case GameplayDifficulty.Normal:
            return -0.65f;
          case GameplayDifficulty.Hard:
            return -0.5f;
          default:
            return -0.65f;
        }
      }
    }

    /// <summary>
    /// Self-freeze comes first, then freeze-on-hit is armed on the target.
    /// </summary>
    private static void ApplyIceBurstStatuses(EffectEntity self)
    {
      SelfFreezeWithPenalty(self);
      ApplyFreezeOnIceHit(self);
    }

    /// <summary>
    /// Fire stacks are three statuses, so all three are removed together to keep them in step.
    /// </summary>
    private static void UnapplyFireBurstStatuses(EffectEntity self, bool clearAllStacks)
    {
      UnapplySpiderStatus(self, EffectId.ChangeAbsorption, clearAllStacks: clearAllStacks);
      UnapplySpiderStatus(self, EffectId.IncreaseMinDamage, clearAllStacks: clearAllStacks);
      UnapplySpiderStatus(self, EffectId.IncreaseMaxDamage, clearAllStacks: clearAllStacks);
    }

    private static void UnapplyPoisonBurstStatuses(EffectEntity self, bool clearAllStacks)
    {
      UnapplySpiderStatus(self, EffectId.ChangeElementalResist, clearAllStacks: clearAllStacks);
      UnapplySpiderStatus(self, EffectId.AddLifeStealPerc, clearAllStacks: clearAllStacks);
    }

    /// <summary>
    /// Removes at most one SpiderFreezeBuildupOnHit status applied by the spider.
    /// </summary>
    private static void UnapplyIceBurstStatuses(EffectEntity self)
    {
      UnapplySpiderStatus(self, EffectId.SpiderFreezeBuildupOnHit);
    }

    /// <summary>
    /// Only one on-hit freeze status is kept: if the target already has one, a further ice burst
    /// adds nothing.
    /// </summary>
    private static void ApplyFreezeOnIceHit(EffectEntity self)
    {
      if (self.Target.HasStatus(EffectId.SpiderFreezeBuildupOnHit) == false)
      {
        StatusBuilder
          .ApplyStatus(EffectId.SpiderFreezeBuildupOnHit,
            self.Target,
            self)
          .With(x => x.isPermanent = true);
      }
    }

    /// <summary>
    /// Removes spider-applied statuses from self.Target. By default only the one status returned by
    /// Status is marked unapplied; with clearAllStacks every matching stack is.
    /// </summary>
    private static void UnapplySpiderStatus(
        EffectEntity self,
        EffectId statusId,
        bool clearAllStacks = false)
    {
      if (clearAllStacks)
      {
        UnapplySpiderStatusAllStacks(self, statusId);
        return;
      }

      // Only statuses applied by the spider entity's affectable are matched; a null result leaves
      // everything as it is.
      EffectEntity status =
          self.Target.Status(typeId: statusId, appliedBy: SpiderEntity().Affectable);

      status?
          .Do(x => x.isUnapplied = true);
    }

    /// <summary>
    /// Marks every active status on the target whose producer is the spider's affectable and whose
    /// prototype is statusId.
    /// </summary>
    private static void UnapplySpiderStatusAllStacks(EffectEntity self, EffectId statusId)
    {
      IAffectable spider = SpiderEntity().Affectable;
      foreach (EffectEntity effect in self.Target.ActiveStatuses().GetEntities(_statusBuffer))
      {
        if (effect.Producer == spider && effect.Prototype == statusId)
          effect.isUnapplied = true;
      }
    }

    /// <summary>
    /// Counts active statuses on the producer that the producer made and whose prototype matches.
    /// For example, two fire bursts below the cap give a ChangeAbsorption count of 2.
    /// </summary>
    private static int CountSpiderStatusStacks(EffectEntity self, EffectId status)
    {
      IAffectable selfProducer = self.Producer;
      return self.Producer
          .ActiveStatuses()
          .Where(x => x.Producer == selfProducer)
          .Count(x => x.Prototype == status);
    }

    /// <summary>
    /// Freezes the spider for 10 minus its SelfFreezeCount, or not at all when that would be below
    /// 4. A count of 0 gives 10, a count of 6 gives 4, and a count of 7 gives 3, so nothing is
    /// applied.
    /// </summary>
    private static void SelfFreezeWithPenalty(EffectEntity self)
    {
      // A missing SelfFreezeCount component counts as 0; this method only reads the count and
      // never increases it.
      int currentStacks = SpiderEntity().hasSelfFreezeCount ? SpiderEntity().SelfFreezeCount : 0;
      int maxStacks = 10;
      int freezeTimeRemaining = maxStacks - currentStacks;
      if (freezeTimeRemaining >= 4)
      {
        CreateEffectEntity.AsEffect(
            EffectDescription.FromId(EffectId.SpiderSelfFreezeApplier),
            self.Producer,
            self.Producer,
            true)
          .ReplaceEffectValue(freezeTimeRemaining);
      }
    }

    /// <summary>
    /// Reports through exploded whether an explosion was created, so the caller can choose between
    /// the severe hit and the normal burst hit. A missing spider entity counts as no fire flag.
    /// </summary>
    private static void ExplodeWhenFireBurstIsOn(EffectEntity self, out bool exploded)
    {
      if (SpiderEntity()?.isUnderFireBurst == true)
      {
        PoisonExplosion(self);
        exploded = true;
        return;
      }

      exploded = false;
    }

    /// <summary>
    /// Same as ExplodeWhenFireBurstIsOn but gated on the poison flag; both create the same
    /// explosion.
    /// </summary>
    private static void ExplodeWhenPoisonBurstIsOn(EffectEntity self, out bool exploded)
    {
      if (SpiderEntity()?.isUnderPoisonBurst == true)
      {
        PoisonExplosion(self);
        exploded = true;
        return;
      }

      exploded = false;
    }

    /// <summary>
    /// Creates the explosion effect from producer to target and places it at the target's nailed FX
    /// parent, the same point the burst FX spawn at.
    /// </summary>
    private static void PoisonExplosion(EffectEntity self)
    {
      CreateEffectEntity.AsEffect(
          EffectDescription.FromId(EffectId.SpiderPoisonExplosion),
          self.Producer,
          self.Target,
          true)
        .ReplaceWorldPosition(self.Target.Appearance.NailedFxParent()
          .position);
    }

    /// <summary>
    /// The unique element spider entity in the game context; the Explode helpers allow it to be
    /// null by using ?.
    /// </summary>
    private static GameEntity SpiderEntity()
    {
      return StaticCleaners.GameContext().elementSpiderBossEntity;
    }

    /// <summary>
    /// The behaviour lookup can return null, and the call is skipped when it does.
    /// </summary>
    private static void SpiderTakeBurstHitAndEnrage(EffectEntity self)
    {
      SpiderBehaviour(self)?.TakeBurstHitAndEnrage();
    }

    private static void SpiderActivateIceBurstVisuals(EffectEntity self)
    {
      SpiderBehaviour(self)?.ActivateIceBurstVisuals();
    }

    private static void SpiderSevereHitAndEnrage(EffectEntity self)
    {
      SpiderBehaviour(self)?.TakeSevereHitAndEnrage();
    }

    /// <summary>
    /// Finds the game entity whose affectable id equals the effect target's id and reads its
    /// ElementSpiderBehaviour, returning null when no such entity exists. The Apply helpers read
    /// stack caps and difficulty from the result without a null check.
    /// </summary>
    private static ElementSpiderBehaviour SpiderBehaviour(EffectEntity self)
    {
      GameContext gameContext = StaticCleaners.GameContext();
      GameEntity elementSpiderEntity = gameContext.GetEntityWithAffectableId(self.Target.Id);
      return elementSpiderEntity?.GameObj.GetComponent<ElementSpiderBehaviour>();
    }
  }
}
