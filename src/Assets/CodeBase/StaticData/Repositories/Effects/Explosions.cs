/*
 * Registers area-blast effect imprints into an EffectRepository. Each imprint pairs static
 * settings (category, element, radius, prefab, value, applied status) with two delegates:
 * PrerequisitesSatisfied decides whether it reacts to an initiating effect, and Affect does the
 * work and returns the effect's own id marked as processed. A riposte-triggered imprint spawns a
 * toxic blow at the initiator's position after a delay. Another sums the damage of an area hit's
 * siblings to heal its producer. The blast imprints act only as their own initiator and write
 * damage through affection entities instead of changing targets directly.
 */
using CodeBase.StaticData.Repositories;
using CodeBase.StaticData.Repositories.Effects;
using Gameplay;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using StaticData.Repositories.Effects;
using static Assets.CodeBase.StaticData.EntityIds.EffectKind;
using static Assets.CodeBase.StaticData.EntityIds.EffectTypeId;
using static Common.Delay;
using static Mechanics.DamageOrigin;
using static Mechanics.Element;
using static Mechanics.EffectTargeting;
using static Mechanics.Substance;
using static StaticData.Repositories.Effects.EffectBuilding.StatusBuilder;
using static Assets.CodeBase.Common.Game;
using Gameplay.EffectProcessing.Affection;
using static Assets.CodeBase.Common.Extensions.EnumerableExtensions;
using System.Linq;
using static Assets.CodeBase.Common.Extensions.ItemEnumExtensions;
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace Assets.CodeBase.StaticData.Repositories.Effects
{
  using Infrastructure = global::Gameplay.EffectProcessing.Infrastructure;
  public static class Explosions
  {
    /// <summary>
    /// The delegates close over repo, so the riposte imprint looks up ToxicBlow only when it fires.
    /// That is why ToxicBlow can be registered after it in this method.
    /// </summary>
    public static void AddTo(EffectRepository repo)
    {
      // Reacts only to initiators whose Origin is Riposte. The hasOrigin check comes first so
      // Origin is never read on an initiator that lacks it.
      repo.AddImprint(ToxicBlowOnRiposte, new EffectImprint(AoeAfterRiposte)
      {
        Category = EffectCategory.Negative,
        Element = Mechanics.Element.Poison,

        PrerequisitesSatisfied = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
          initiator.hasOrigin
          && initiator.Origin == Riposte
        ,
        Affect = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
        {
          // The position is taken now, so the delayed callback uses where the riposte happened
          // instead of reading the initiator 0.6 later.
          var worldPos = (Vector2)initiator.WorldPosition;

          // The spawn is deferred through Delay.For with a 0.6 delay. This effect is still
          // reported as processed immediately below.
          For(.6f, () =>
          {
            // Creates a ToxicBlow effect at the captured position, owned by this effect's producer
            // and aimed at the player entity. ImprintFor resolves ToxicBlow from the same
            // repository at call time.
            CreateEffectEntity.AsEffect(repo.ImprintFor(ToxicBlow), self.Producer, Gameplay.Player.Get, true, worldPos);
          });
          
          return self.EffectId.AsProcessed().AsList();
        }
      });

      // Bleed status built from the values 5, 1 and 1 is applied to every organic target inside
      // the 300 radius.
      repo.AddImprint(ToxicBlow, new EffectImprint(AoeAfterRiposte)
      {
        Category = EffectCategory.Negative,
        Element = Mechanics.Element.Blood,
        Aoe = 300f,
        FxPrefabPath = "Visuals/FX/poison_cloud/poisoncloud",

        AppliedStatus = EffectDescription.FromId(Bleed, 5f, 1f, 1f),

        PrerequisitesSatisfied = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
          self.isInitiator
        ,
        Affect = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
        {
          // Only organic targets receive the bleed. Other substances are skipped, but the effect
          // is still returned as processed.
          if (self.Target.Substance == Organic)
            self.AppliedStatus.ReapplyStatus(self.Producer, self.Target, self.EffectId);

          return self.EffectId.AsProcessed().AsList();
        }
      });

      // Waits until the area hit linked to the initiator is fully affected, so the sum below
      // covers every sibling's affections instead of a partial set.
      repo.AddImprint(RippersFeast, new EffectImprint(BloodVibrance)
      {
        Category = EffectCategory.Negative,
        Element = Mechanics.Element.Meta,

        PrerequisitesSatisfied = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
          initiator.hasAoeAffectionLink
          && initiator.AoeFullyAffected()
        ,
        Affect = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
        {
          // Area hits from a different producer, and hits with no siblings, end here without
          // healing.
          if (initiator.Producer != self.Producer || initiator.AoeSiblingCount() == 0)
            return self.EffectId.AsProcessed().AsList();

          // Adds up DamageDealt across all sibling affections, counting 0 for affections that have
          // no damage component.
          var totalDmg = initiator
            .AoeSiblingAffections()
            .ToList()
            .Sum(x => x.hasDamageDealt ? x.DamageDealt : 0);

          // Example: siblings dealt 12 and 25, so totalDmg is 37, which is over 30, and a heal of
          // 37 * 3 = 111 goes to self.Target. A total of exactly 30 heals nothing.
          if (totalDmg > 30)
          {
            CreateEffectEntity.AsEffect(Simple.Heal(), self.Producer, self.Target, true)
              .ReplaceEffectValue(totalDmg * 3);
          }
          
          return self.EffectId.AsProcessed().AsList();
        }
      });

      // Fire blast with radius 300 and base damage 1, which is scaled by spell power when it
      // lands.
      repo.AddImprint(Explosion, new EffectImprint(AoeDamage)
      {
        Category = EffectCategory.Negative,
        Element = Fire,
        Aoe = 300f,
        FxPrefabPath = "Visuals/Fx/explosions/blast_big",
        EffectValue = 1f,

        PrerequisitesSatisfied = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
          self.isInitiator
        ,
        Affect = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
        {
          // Damage goes through a new affection entity linked to this effect. It carries the
          // producer, the target, the spell-power-scaled damage and the fire element, and is
          // flagged as effect damage. Non-organic targets receive no affection.
          if (self.Target.Substance.Is(Organic))
            CreateAffectionEntity
              .AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddDamageDealt(self.EffectValue.ScaledBySpellPower(self))
              .ReplaceElement(Fire)
              .isEffectDamage = true;

          return self.EffectId.AsProcessed().AsList();
        }
      });

      // Identical to Explosion, with one exception: the check below skips the producer, so the
      // blast never damages the entity that caused it.
      repo.AddImprint(ExplosionNotAffectingSelf, new EffectImprint(AoeDamage)
      {
        Category = EffectCategory.Negative,
        Element = Fire,
        Aoe = 300f,
        FxPrefabPath = "Visuals/Fx/explosions/blast_big",
        EffectValue = 1f,

        PrerequisitesSatisfied = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
          self.isInitiator
        ,
        Affect = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
        {
          // Both conditions must hold: the target is organic and is not the producer.
          if (self.Target.Substance.Is(Organic) && self.Producer != self.Target)
            CreateAffectionEntity
              .AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddDamageDealt(self.EffectValue.ScaledBySpellPower(self))
              .ReplaceElement(Fire)
              .isEffectDamage = true;

          return self.EffectId.AsProcessed().AsList();
        }
      });

      // Same fire blast as Explosion, plus a bleed status built from 5, .5 and 1.
      repo.AddImprint(ExplosionWithBleed, new EffectImprint(AoeDamage)
      {
        Category = EffectCategory.Negative,
        Element = Fire,
        Aoe = 300f,
        FxPrefabPath = "Visuals/FX/poison_cloud/poisoncloud2",
        EffectValue = 1f,

        AppliedStatus = EffectDescription.FromId(Bleed, 5f, .5f, 1f),

        PrerequisitesSatisfied = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
          self.isInitiator
        ,
        Affect = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
        {
          if (self.Target.Substance.Is(Organic))
          {
            CreateAffectionEntity
              .AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddDamageDealt(self.EffectValue.ScaledBySpellPower(self))
              .ReplaceElement(Fire)
              .isEffectDamage = true;

            // The bleed is reapplied after the damage affection is created, and only inside the
            // organic branch.
            self.AppliedStatus.ReapplyStatus(self.Producer, self.Target, self.EffectId);
          }

          return self.EffectId.AsProcessed().AsList();
        }
      });

      // Same fire blast, but the applied status is ChangeArmorPercentage, built from 5, 1 and .5.
      repo.AddImprint(ExplosionWithArmor, new EffectImprint(AoeDamage)
      {
        Category = EffectCategory.Negative,
        Element = Fire,
        Aoe = 300f,
        FxPrefabPath = "Visuals/FX/poison_cloud/poisoncloud2",
        EffectValue = 1f,

        AppliedStatus = EffectDescription.FromId(ChangeArmorPercentage, 5f, 1f, .5f),

        PrerequisitesSatisfied = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
          self.isInitiator
        ,
        Affect = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
        {
          if (self.Target.Substance.Is(Organic))
          {
            CreateAffectionEntity
              .AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddDamageDealt(self.EffectValue.ScaledBySpellPower(self))
              .ReplaceElement(Fire)
              .isEffectDamage = true;

            // The armor status goes only to organic targets, after the damage affection.
            self.AppliedStatus.ReapplyStatus(self.Producer, self.Target, self.EffectId);
          }

          return self.EffectId.AsProcessed().AsList();
        }
      });
    }
  }
}
