/*
 * Registers the poison spell family in an EffectRepository; an id only resolves once AddTo has run
 * on that repository. The drop, sabre and fountain spells spawn a prefab and load its
 * ApplyEffectOnEvent component with Damage and PoisonAmplify descriptions. The cloud spells spawn
 * a visual and then schedule timed PoisonCloudDamage entities through
 * CreatePoisonCloudIntervalDamage. Those entities and PoisonBlastNonVibrance deal their damage by
 * creating affection entities. BlightBlastOnPoison checks another effect's initiator and, on a
 * random roll, spawns PoisonBlastNonVibrance. The only state the file touches is the repository,
 * the entities it is given and the values the helper captures for its delayed ticks.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.Entitas;
using CodeBase.Gameplay;
using Common;
using Common.Extensions;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;
using Gameplay.EffectProcessing.Affection;

namespace CodeBase.StaticData.Repositories.Effects
  {
    /// <summary>
    /// Has no fields; it only groups AddTo and its private helper, so no instance is ever needed.
    /// </summary>
    public class PoisonSpells
    {
      /// <summary>
      /// Each inline imprint here except BlightBlastOnPoison has PrerequisitesSatisfied return
      /// self.isInitiator, so its Affect only runs for an effect entity flagged as initiator.
      /// </summary>
      public static void AddTo(EffectRepository repo)
      {
        // AffectingWithoutTarget lets this run with no target. EffectValue 5 is never dealt
        // directly: it becomes the scaled Value and ValueAmplification of the PoisonAmplify handed
        // to the spawned fx.
        repo.AddImprint(EffectTypeId.PoisonDrop, new(EffectKind.PoisonDot)
        {
          Category = EffectCategory.Negative,
          Element = Element.Poison,
          EffectValue = 5,
          AffectingWithoutTarget = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // The fx is snapped to the nearest floor position rather than the raw WorldPosition
            // that the cloud spells use.
            var fx = Injected.Instantiate(ResourceManager.Get<GameObject>("Visuals/Fx/PoisonDrop/PoisonDrop_FirstLevel"),
              self.WorldPosition.NearestFloorPosition(), Quaternion.identity);
            // GetComponentInChildren searches the new object and its children; nothing checks the
            // result, so the prefab must carry an ApplyEffectOnEvent for the next line to work.
            var effect = fx.GetComponentInChildren<ApplyEffectOnEvent>();
            // Copies this effect's producer onto the component before its effect list is filled.
            effect.SetProducer(self.Producer);

            // A null or empty list is replaced with a fresh one. A list the prefab already filled
            // is kept, and the two entries below go after its contents.
            if (effect.Effects.IsNullOrEmpty())
              effect.Effects = new List<EffectDescription>();
            // Fixed numbers: 85 poison damage over a 120 radius. Unlike the amplify below, this
            // value is not passed through ScaledBySpellPower.
            effect.Effects.Add(
              EffectDescription.FromId(EffectTypeId.Damage)
                .With(x => x.Effect.Aoe = 120f)
                .With(x => x.Effect.Element = Element.Poison)
                .With(x => x.Effect.Value = 85f));
            // Value and ValueAmplification are both the EffectValue of 5 after ScaledBySpellPower,
            // so only this entry grows with spell power.
            effect.Effects.Add(
              EffectDescription.FromId(EffectTypeId.PoisonAmplify)
                .With(x => x.Effect.Aoe = 120f)
                .With(x => x.Effect.ValueAmplification = self.EffectValue.ScaledBySpellPower(self))
                .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));
            // Every Affect in this file ends by returning this effect's id marked as processed,
            // wrapped in a list.
            return self.EffectId.AsProcessed().AsList();
          }
        });
        
        // Second level: EffectValue 7, and the damage entry becomes 100 over a 300 radius.
        repo.AddImprint(EffectTypeId.PoisonDrop2, new(EffectKind.PoisonDot)
        {
          Category = EffectCategory.Negative,
          Element = Element.Poison,
          EffectValue = 7,
          AffectingWithoutTarget = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // Loads the second-level prefab, again placed at the nearest floor position.
            var fx = Injected.Instantiate(
              ResourceManager.Get<GameObject>("Visuals/Fx/PoisonDrop/PoisonDrop_SecondLevel"),
              self.WorldPosition.NearestFloorPosition(), Quaternion.identity);
            var effect = fx.GetComponentInChildren<ApplyEffectOnEvent>();
            effect.SetProducer(self.Producer);

            if (effect.Effects.IsNullOrEmpty())
              effect.Effects = new List<EffectDescription>();
            // Same shape as the first level; only the radius of 300 and the damage of 100 differ.
            effect.Effects.Add(
              EffectDescription.FromId(EffectTypeId.Damage)
                .With(x => x.Effect.Aoe = 300f)
                .With(x => x.Effect.Element = Element.Poison)
                .With(x => x.Effect.Value = 100f));
            effect.Effects.Add(
              EffectDescription.FromId(EffectTypeId.PoisonAmplify)
                .With(x => x.Effect.Aoe = 300f)
                .With(x => x.Effect.ValueAmplification = self.EffectValue.ScaledBySpellPower(self))
                .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));
            return self.EffectId.AsProcessed().AsList();
          }
        });
        
        // Third level loads the same prefab path as the second; only EffectValue 9 and the 120
        // damage change.
        repo.AddImprint(EffectTypeId.PoisonDrop3, new(EffectKind.PoisonDot)
        {
          Category = EffectCategory.Negative,
          Element = Element.Poison,
          EffectValue = 9,
          AffectingWithoutTarget = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            var fx = Injected.Instantiate(
              ResourceManager.Get<GameObject>("Visuals/Fx/PoisonDrop/PoisonDrop_SecondLevel"),
              self.WorldPosition.NearestFloorPosition(), Quaternion.identity);
            var effect = fx.GetComponentInChildren<ApplyEffectOnEvent>();
            effect.SetProducer(self.Producer);

            if (effect.Effects.IsNullOrEmpty())
              effect.Effects = new List<EffectDescription>();
            effect.Effects.Add(
              EffectDescription.FromId(EffectTypeId.Damage)
                .With(x => x.Effect.Aoe = 300f)
                .With(x => x.Effect.Element = Element.Poison)
                .With(x => x.Effect.Value = 120f));
            effect.Effects.Add(
              EffectDescription.FromId(EffectTypeId.PoisonAmplify)
                .With(x => x.Effect.Aoe = 300f)
                .With(x => x.Effect.ValueAmplification = self.EffectValue.ScaledBySpellPower(self))
                .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));
            return self.EffectId.AsProcessed().AsList();
          }
        });

        // EffectValue is the total damage split across the interval ticks, and SecondaryValue is
        // the multiplier used against an existing PoisonDot status. The helper reads both from
        // self, not this lambda.
        repo.AddImprint(EffectTypeId.PoisonCloud, new(EffectKind.PoisonDamage)
        {
          Category = EffectCategory.Negative,
          Element = Element.Poison,
          EffectValue = 40,
          SecondaryValue = 3,
          AffectingWithoutTarget = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // The cloud visual goes at the raw WorldPosition, not snapped to the floor, and the
            // damage ticks are created independently of it.
            Injected.Instantiate(ResourceManager.Get<GameObject>("Visuals/Fx/PoisonAOE/PoisonAOE"), self.WorldPosition,
              Quaternion.identity);
            // Worked numbers: duration 2 over period 0.5 gives 4 ticks at 0, 0.5, 1 and 1.5
            // seconds. Each is a PoisonCloudDamage with radius 300 and EffectValue 40 / 4 = 10 at
            // this level.
            CreatePoisonCloudIntervalDamage(2, 0.5f, self, 300);
            return self.EffectId.AsProcessed().AsList();
          }
        });
        // Level two differs only in EffectValue 60 and SecondaryValue 4. The timing and radius
        // literals are the same, so each tick gets 60 / 4 = 15.
        repo.AddImprint(EffectTypeId.PoisonCloud2, new(EffectKind.PoisonDamage)
        {
          Category = EffectCategory.Negative,
          Element = Element.Poison,
          EffectValue = 60,
          SecondaryValue = 4,
          AffectingWithoutTarget = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            Injected.Instantiate(ResourceManager.Get<GameObject>("Visuals/Fx/PoisonAOE/PoisonAOE"), self.WorldPosition,
              Quaternion.identity);
            CreatePoisonCloudIntervalDamage(2, 0.5f, self, 300);
            return self.EffectId.AsProcessed().AsList();
          }
        });
        // Level three gives 80 / 4 = 20 per tick with multiplier 5; the timing and radius are
        // unchanged.
        repo.AddImprint(EffectTypeId.PoisonCloud3, new(EffectKind.PoisonDamage)
        {
          Category = EffectCategory.Negative,
          Element = Element.Poison,
          EffectValue = 80,
          SecondaryValue = 5,
          AffectingWithoutTarget = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            Injected.Instantiate(ResourceManager.Get<GameObject>("Visuals/Fx/PoisonAOE/PoisonAOE"), self.WorldPosition,
              Quaternion.identity);
            CreatePoisonCloudIntervalDamage(2, 0.5f, self, 300);
            return self.EffectId.AsProcessed().AsList();
          }
        });

        // Smallest budget: 30 split into 7.5 per tick with multiplier 1, otherwise identical to
        // the numbered clouds.
        repo.AddImprint(EffectTypeId.PoisonCloudNoTarget, new(EffectKind.PoisonDamage)
        {
          Category = EffectCategory.Negative,
          Element = Element.Poison,
          EffectValue = 30,
          SecondaryValue = 1,
          AffectingWithoutTarget = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            Injected.Instantiate(ResourceManager.Get<GameObject>("Visuals/Fx/PoisonAOE/PoisonAOE"), self.WorldPosition,
              Quaternion.identity);
            CreatePoisonCloudIntervalDamage(2, 0.5f, self, 300);
            return self.EffectId.AsProcessed().AsList();
          }
        });

        // The entity each cloud tick creates. The helper replaces its EffectValue, SecondaryValue,
        // aoe and element, so the 1 and 1 here only hold when it is created without those
        // replacements.
        repo.AddImprint(EffectTypeId.PoisonCloudDamage, new(EffectKind.PoisonDamage)
        {
          Category = EffectCategory.Negative,
          Element = Element.Poison,
          EffectValue = 1,
          SecondaryValue = 1,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // The local named aoe holds the scaled EffectValue, which is this tick's share of the
            // cloud damage, not a radius.
            var aoe = self.EffectValue.ScaledBySpellPower(self);
            var value = aoe;
            // The status is looked up on the initiator's Target, while the damage below is
            // recorded against self.Target.
            var status = initiator.Target.Status(EffectKind.PoisonDot);
            // With no PoisonDot status the tick deals its plain share. With one, the status value
            // times SecondaryValue is scaled, and an eighth of the share is added. If spell power
            // leaves numbers unchanged, a level-one tick of 10 with multiplier 3 against a status
            // of 5 deals 3 * 5 + 10 / 8 = 16.25.
            if (status != null)
              value = (self.SecondaryValue * status.EffectValue).ScaledBySpellPower(self) + aoe / 8;
            // Damage is not applied here. A new affection entity records the producer, target,
            // amount and poison element, and isEffectDamage marks it as effect damage.
            self.AsAffectionOf()
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddDamageDealt(value)
              .ReplaceElement(Element.Poison)
              .isEffectDamage = true;
            return self.EffectId.AsProcessed().AsList();
          }
        });
        
        // Aoe 300 and FxPrefabPath sit on the imprint and are not read inside Affect. The lambda
        // only forwards the scaled EffectValue of 7 into a PoisonAmplify.
        repo.AddImprint(EffectTypeId.PoisonExplosion, new(EffectKind.PoisonAmplify)
        {
          Category = EffectCategory.Negative,
          Element = Element.Poison,
          EffectValue = 7,
          Aoe = 300,
          FxPrefabPath = "Visuals/Fx/poison_cloud/poison_cloud_fx/poison_explosion_self_destruct",
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // Unlike the drops, the amplify is created directly as an effect entity on self.Target
            // with the same producer, instead of being handed to a spawned fx. Value and
            // ValueAmplification are both the scaled EffectValue.
            CreateEffectEntity.AsEffect(
              EffectDescription.FromId(EffectTypeId.PoisonAmplify)
                .With(x => x.Effect.ValueAmplification = self.EffectValue.ScaledBySpellPower(self))
                .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)),
              self.Producer, self.Target, true);
            return self.EffectId.AsProcessed().AsList();
          }
        });
        // Level two raises EffectValue to 9; the radius, prefab path and Affect body match the
        // first level.
        repo.AddImprint(EffectTypeId.PoisonExplosion2, new(EffectKind.PoisonAmplify)
        {
          Category = EffectCategory.Negative,
          Element = Element.Poison,
          EffectValue = 9,
          Aoe = 300,
          FxPrefabPath = "Visuals/Fx/poison_cloud/poison_cloud_fx/poison_explosion_self_destruct",
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateEffectEntity.AsEffect(
              EffectDescription.FromId(EffectTypeId.PoisonAmplify)
                .With(x => x.Effect.ValueAmplification = self.EffectValue.ScaledBySpellPower(self))
                .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)),
              self.Producer, self.Target, true);
            return self.EffectId.AsProcessed().AsList();
          }
        });
        // Level three raises EffectValue to 12, otherwise unchanged.
        repo.AddImprint(EffectTypeId.PoisonExplosion3, new(EffectKind.PoisonAmplify)
        {
          Category = EffectCategory.Negative,
          Element = Element.Poison,
          EffectValue = 12,
          Aoe = 300,
          FxPrefabPath = "Visuals/Fx/poison_cloud/poison_cloud_fx/poison_explosion_self_destruct",
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          { 
            CreateEffectEntity.AsEffect(
              EffectDescription.FromId(EffectTypeId.PoisonAmplify)
                .With(x => x.Effect.ValueAmplification = self.EffectValue.ScaledBySpellPower(self))
                .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)),
              self.Producer, self.Target, true);
            return self.EffectId.AsProcessed().AsList();
          }
        });
        // Each hit reapplies a 5 second status that changes poison resistance by -0.25.
        repo.AddImprint(EffectTypeId.PoisonBreakOnHit, StatusBuilder.StatusReapplyOnHit(
          kind: EffectKind.PoisonBreak,
          statusId: EffectTypeId.ChangeResistPoison,
          element: Element.Poison,
          duration: 5,
          effectValue: -0.25f,
          period: 0));
        
        // Targeting is set externally, and the lambda works only from WorldPosition, spawning a
        // one-hit fountain snapped to the floor.
        repo.AddImprint(EffectTypeId.PoisonSabre, new(EffectKind.PoisonDamage)
        {
          Category = EffectCategory.Negative,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Poison,
          EffectValue = 100,
          AffectingWithoutTarget = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            var fx = Injected.Instantiate(
              ResourceManager.Get<GameObject>("Visuals/Fx/PoisonFountain/PoisonFountain_OneHit_HeroSkill"),
              self.WorldPosition.NearestFloorPosition(), Quaternion.identity);
            
            var effect = fx.GetComponentInChildren<ApplyEffectOnEvent>();

            // If this prefab has no ApplyEffectOnEvent, the fountain stays in the scene with
            // nothing attached, and the effect still reports itself processed.
            if (effect == null) return self.EffectId.AsProcessed().AsList();
            
            // Do runs each action on the component in order and keeps the chain going. It sets the
            // producer first, then adds damage equal to the scaled EffectValue (100) over radius
            // 120. Last comes a PoisonAmplify whose 3 is a literal, not EffectValue, so its
            // strength changes only with spell power. Effects is used as it is, so the prefab must
            // already provide a list.
            effect
              .Do(x => x.SetProducer(self.Producer))
              .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage)
                .With(e => e.Effect.Value = self.EffectValue.ScaledBySpellPower(self))
                .With(e => e.Effect.Element = Element.Poison)
                .With(e => e.Effect.Aoe = 120f)))
              .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.PoisonAmplify)
                .With(e => e.Effect.Value = 3f.ScaledBySpellPower(self))
                .With(e => e.Effect.ValueAmplification = 3f.ScaledBySpellPower(self))
                .With(e => e.Effect.Aoe = 120f)));

            return self.EffectId.AsProcessed().AsList();
          }
        });
        // Level two switches to the plain fountain prefab and adds a second set of entries to
        // Effects2, driven by SecondaryValue 50.
        repo.AddImprint(EffectTypeId.PoisonSabre2, new(EffectKind.PoisonDamage)
        {
          Category = EffectCategory.Negative,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Poison,
          EffectValue = 100,
          SecondaryValue = 50,
          AffectingWithoutTarget = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            var fx = Injected.Instantiate(
              ResourceManager.Get<GameObject>("Visuals/Fx/PoisonFountain/PoisonFountain_OneHit"),
              self.WorldPosition.NearestFloorPosition(), Quaternion.identity);

            // There is no null check at this level, so the prefab must carry ApplyEffectOnEvent
            // with both Effects and Effects2 already created.
            var effect = fx.GetComponentInChildren<ApplyEffectOnEvent>();
            effect
              .Do(x => x.SetProducer(self.Producer))
              .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage)
                .With(e => e.Effect.Value = self.EffectValue.ScaledBySpellPower(self))
                .With(e => e.Effect.Element = Element.Poison)
                .With(e => e.Effect.Aoe = 120f)))
              .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.PoisonAmplify)
                .With(e => e.Effect.Value = 3f.ScaledBySpellPower(self))
                .With(e => e.Effect.ValueAmplification = 3f.ScaledBySpellPower(self))
                .With(e => e.Effect.Aoe = 120f)));
            
            // Effects2 gets its own damage of the scaled SecondaryValue and a stronger
            // PoisonAmplify with literal 4. When each list is applied is decided inside
            // ApplyEffectOnEvent, not here.
            effect
              .Do(x => x.Effects2.Add(EffectDescription.FromId(EffectTypeId.Damage)
                .With(e => e.Effect.Value = self.SecondaryValue.ScaledBySpellPower(self))
                .With(e => e.Effect.Element = Element.Poison)
                .With(e => e.Effect.Aoe = 120f)))
              .Do(x => x.Effects2.Add(EffectDescription.FromId(EffectTypeId.PoisonAmplify)
                .With(e => e.Effect.Value = 4f.ScaledBySpellPower(self))
                .With(e => e.Effect.ValueAmplification = 4f.ScaledBySpellPower(self))
                .With(e => e.Effect.Aoe = 120f)));
            
            return self.EffectId.AsProcessed().AsList();
          }
        });
        // Level three raises the main damage to 130 and the Effects2 damage to 75; the amplify
        // literals stay at 3 and 4.
        repo.AddImprint(EffectTypeId.PoisonSabre3, new(EffectKind.PoisonDamage)
        {
          Category = EffectCategory.Negative,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Poison,
          EffectValue = 130,
          SecondaryValue = 75,
          AffectingWithoutTarget = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            var fx = Injected.Instantiate(
              ResourceManager.Get<GameObject>("Visuals/Fx/PoisonFountain/PoisonFountain_OneHit"),
              self.WorldPosition.NearestFloorPosition(), Quaternion.identity);

            var effect = fx.GetComponentInChildren<ApplyEffectOnEvent>();
            effect
              .Do(x => x.SetProducer(self.Producer))
              .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage)
                .With(e => e.Effect.Value = self.EffectValue.ScaledBySpellPower(self))
                .With(e => e.Effect.Element = Element.Poison)
                .With(e => e.Effect.Aoe = 120f)))
              .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.PoisonAmplify)
                .With(e => e.Effect.Value = 3f.ScaledBySpellPower(self))
                .With(e => e.Effect.ValueAmplification = 3f.ScaledBySpellPower(self))
                .With(e => e.Effect.Aoe = 120f)));
            
            effect
              .Do(x => x.Effects2.Add(EffectDescription.FromId(EffectTypeId.Damage)
                .With(e => e.Effect.Value = self.SecondaryValue.ScaledBySpellPower(self))
                .With(e => e.Effect.Element = Element.Poison)
                .With(e => e.Effect.Aoe = 120f)))
              .Do(x => x.Effects2.Add(EffectDescription.FromId(EffectTypeId.PoisonAmplify)
                .With(e => e.Effect.Value = 4f.ScaledBySpellPower(self))
                .With(e => e.Effect.ValueAmplification = 4f.ScaledBySpellPower(self))
                .With(e => e.Effect.Aoe = 120f)));
            
            return self.EffectId.AsProcessed().AsList();
          }
        });

        // The gate tests the initiator entity rather than self, and all four conditions must hold.
        // The initiator's producer must be the same object by reference, it must have an origin
        // equal to FastStrike, and its target must carry a PoisonDot status. The && chain reads
        // Origin only after hasOrigin succeeds.
        repo.AddImprint(EffectTypeId.BlightBlastOnPoison, new(EffectKind.PoisonDotObserver)
        {
          Targeting = EffectTargeting.SetsExternally,
          Category = EffectCategory.Positive,
          Element = Element.Poison,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
            ReferenceEquals(initiator.Producer, self.Producer) &&
            initiator.hasOrigin &&
            initiator.Origin == DamageOrigin.FastStrike &&
            initiator.Target.HasStatusOfKind(EffectKind.PoisonDot),
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // Unity's float Random.Range(0, 1f) returns a value from 0 to 1 inclusive, so a roll
            // at or below 0.07 gives about a 7% chance per qualifying hit.
            if (UnityEngine.Random.Range(0, 1f) <= 0.07f)
            {
              // The blast is spawned at the initiator's WorldPosition as an initiator with aoe 0.
              // Its EffectValue is replaced with three times the player's calculated damage, so 40
              // damage gives 120, which PoisonBlastNonVibrance then scales by spell power.
              CreateEffectEntity.AsEffect(
                description: EffectDescription.FromId(EffectTypeId.PoisonBlastNonVibrance),
                producer: self.Producer,
                worldPosition: initiator.WorldPosition,
                asInitiator: true,
                aoe: 0).ReplaceEffectValue(3 * Player.Get.CalculateDamage());
            }

            return self.EffectId.AsProcessed().AsList();
          }
        });
        // EffectValue 30 is the default, and the blight path overwrites it. Damage goes to
        // self.Target with no PoisonDot bonus, unlike PoisonCloudDamage.
        repo.AddImprint(EffectTypeId.PoisonBlastNonVibrance, new(EffectKind.PoisonDamage)
        {
          Category = EffectCategory.Negative,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Poison,
          EffectValue = 30f,
          Aoe = 50,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // Follows the same affection pattern as PoisonCloudDamage, using the scaled
            // EffectValue as the damage dealt.
            self.AsAffectionOf()
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddDamageDealt(self.EffectValue.ScaledBySpellPower(self))
              .ReplaceElement(Element.Poison)
              .isEffectDamage = true;

            // The slime explosion visual is created after the damage affection, at the blast's own
            // WorldPosition.
            Assets.Entitas.CreateEntity.AsEffectFx("Visuals/Fx/PoisonSlime_Exp/PoisonSlime_Exp", self.WorldPosition);
            return self.EffectId.AsProcessed().AsList();
          }
        });
      }

      /// <summary>
      /// Splits self's EffectValue into equal ticks spaced period apart across duration, each
      /// scheduled through Delay.For. Because steps is a float, the loop runs ceil(duration /
      /// period) times while each tick still gets EffectValue / steps. For example, duration 2 and
      /// period 0.75 give steps 2.67 and three ticks of EffectValue / 2.67, which together exceed
      /// EffectValue. Period must be positive: at zero, steps is infinite and the loop never ends.
      /// </summary>
      private static void CreatePoisonCloudIntervalDamage(float duration, float period, EffectEntity self, float aoe)
      {
        var steps = duration / period;
        for (var i = 0; i < steps; i++)
        {
          // These values are copied into locals on each pass, so the delayed callback uses what
          // self held when the tick was scheduled, not what the entity holds when it fires.
          var selfProducer = self.Producer;
          var selfEffectValue = self.EffectValue;
          var element = Element.Poison;
          var worldPosition = self.WorldPosition;
          var selfTarget = self.Target;
          var selfSecondaryValue = self.SecondaryValue;

          // The first tick has zero delay and the rest follow period apart, so the last starts at
          // duration minus period, such as 1.5 seconds for 2 and 0.5.
          Delay.For(i * period, () =>
          {
            // If the captured target is destroyed or null when the tick fires, that tick creates
            // nothing. Otherwise a damage entity is created at the captured position with aoe 0,
            // then given the cloud radius, its share of the value, the multiplier and the poison
            // element.
            if (!selfTarget.IsDestroyedOrNull())
              CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.PoisonCloudDamage), selfProducer, worldPosition, true, 0)
                .ReplaceAoe(aoe)
                .ReplaceEffectValue(selfEffectValue / steps)
                .ReplaceSecondaryValue(selfSecondaryValue)
                .ReplaceElement(element);
          });
        }
      }
    }
  }
