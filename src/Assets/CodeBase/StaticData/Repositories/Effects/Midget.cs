/*
 * Registers the Midget-related effect imprints into an EffectRepository. Each imprint pairs a
 * PrerequisitesSatisfied predicate with an Affect delegate that receives the effect itself, the
 * initiating effect and that initiator's affections. Each Affect applies a status, creates new
 * initiator effects or records a rage affection. It then returns its own effect id marked as
 * processed, as a single-item list. Several imprints scan the initiator's OnTarget affections to
 * react to heals, blocks or ripostes.
 */
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;
 
namespace Assets.CodeBase.StaticData.Repositories.Effects
{
  public static class Midget
  {
    public static void AddTo(EffectRepository repo)
    {
      repo.AddImprint(EffectTypeId.MidgetKnifeBleed, new EffectImprint(EffectKind.BloodDot)
      {
        Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Negative,
        Element = Element.Blood,
        PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
        Affect = (self, _, _, _) =>
        {
          // Bleed goes only onto organic targets, with effect value 15, period 1.5 and duration 3.
          // That is two periods in its lifetime. Non-organic targets get nothing, but the effect
          // still reports as processed.
          if (self.Target.Substance == Substance.Organic)
            StatusBuilder.ApplyStatus(EffectTypeId.Bleed, self.Target, self)
              .ReplaceEffectValue(15)
              .AddTimeLeft(3)
              .AddDuration(3)
              .AddPeriod(1.5f);
          
          return self.EffectId.AsProcessed().AsList();
        }
      });
      
      // Fires only if some heal in the initiator's affections landed on a non-player target. This
      // effect must also be the initiator itself, or its target must be within 200 horizontal
      // units of the initiator's target. Missing views count as in range.
      repo.AddImprint(EffectTypeId.MidgetMutantAttackBuff, new EffectImprint(EffectKind.ApplyEffect)
      {
        Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
        EffectValue = .2f,
        Targeting = EffectTargeting.SetsExternally,
        Element = Element.Meta,
        PrerequisitesSatisfied = (self, _, initiator, initiatorAffections) =>
          (self == initiator || self.Target.InRange(initiator.Target, 200)) &&
          initiatorAffections.OnTarget.Any(t => t.hasHealed && t.Target != Player.Get),
        Affect = (self, _, initiator, initiatorAffections) =>
        {
          // One IncreaseDamage effect of 0.2 is created per matching heal. For example, two healed
          // allies give two separate 0.2 effects rather than one 0.4.
          foreach (AffectionEntity effect in initiatorAffections.OnTarget
            .FindAll(t => t.hasHealed && t.Target != Player.Get))
          {
            CreateEffectEntity.AsInitiatorEffect(Simple.IncreaseDamage(), self.Producer, self.Target)
              .ReplaceEffectValue(self.EffectValue);
          }
          
          return self.EffectId.AsProcessed().AsList();
        }
      });
      
      // Counterpart of the attack buff for heals that land on the player. It does not check range
      // or whether this effect is the initiator.
      repo.AddImprint(EffectTypeId.MidgetMutantHealOnPlayerHeal, new EffectImprint(EffectKind.BloodVibrance)
      {
        Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
        Targeting = EffectTargeting.SetsExternally,
        Element = Element.Meta,
        PrerequisitesSatisfied = (_, _, _, initiatorAffections) =>
          initiatorAffections.OnTarget.Any(t => t.hasHealed && t.Target == Player.Get),
        Affect = (self, _, initiator, initiatorAffections) =>
        {
          foreach (AffectionEntity affectionEntity in initiatorAffections.OnTarget
            .FindAll(t => t.hasHealed && t.Target == Player.Get))
          {
            // Each player heal yields a Heal of half its Healed amount, computed in float. A heal
            // of 30 gives 15, and a heal of 25 gives 12.5.
            CreateEffectEntity.AsInitiatorEffect(Simple.Heal(), self.Producer, self.Target)
              .ReplaceEffectValue(affectionEntity.Healed / 2f);
          }
          
          return self.EffectId.AsProcessed().AsList();
        }
      });
      
      // Looks only at affections that carry a block. Rage is granted only for blocks whose
      // affection producer matches this effect's producer.
      repo.AddImprint(EffectTypeId.RageOnBlocked, new EffectImprint(EffectKind.RageOnBlocked)
      {
        Targeting = EffectTargeting.Producer,
        Element = Element.Meta,
        PrerequisitesSatisfied = (_, _, _, damageAffections) => damageAffections.OnTarget.AnyWith(t => t.hasBlocked),
        Affect = (self, _, _, damageAffections) =>
        {
          // The blocked affections are copied with ToList before new affections are created in the
          // loop. Each qualifying block adds 35 rage, so two blocks by the same producer give 70.
          foreach (AffectionEntity affectionEntity in damageAffections.OnTarget.Where(t => t.hasBlocked).ToList())
          {
            if (affectionEntity.Producer == self.Producer)
              CreateAffectionEntity.AsAffectionOf(self)
                .AddProducer(self.Producer)
                .AddTarget(self.Target)
                .AddRage(35);
          }
          
          return self.EffectId.AsProcessed().AsList();
        }
      });
      
      // The prerequisite checks hasOrigin before reading Origin, so initiators without an origin
      // are rejected rather than read.
      repo.AddImprint(EffectTypeId.RageOnRiposte, new EffectImprint(EffectKind.RageOnRiposte)
      {
        Targeting = EffectTargeting.Producer,
        Element = Element.Meta,
        PrerequisitesSatisfied = (_, _, initiator, _) =>
          initiator.hasOrigin && initiator.Origin == DamageOrigin.Riposte,
        Affect = (self, _, initiator, _) =>
        {
          // Adds 25 rage only when the riposting initiator was aimed at this effect's producer.
          // Unlike the parry case, this target test sits in Affect rather than the prerequisite.
          if (initiator.Target == self.Producer)
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddRage(25);
          
          return self.EffectId.AsProcessed().AsList();
        }
      });
      
      // A parry aimed at the producer removes rage through a Rage affection of -30. The target
      // check is already done in PrerequisitesSatisfied.
      repo.AddImprint(EffectTypeId.RageDropOnParry, new EffectImprint(EffectKind.RageDropOnParry)
      {
        Targeting = EffectTargeting.Producer,
        Element = Element.Meta,
        PrerequisitesSatisfied = (self, _, initiator, _) =>
          initiator.isParry && initiator.Target == self.Producer,
        Affect = (self, _, _, _) =>
        {
          CreateAffectionEntity.AsAffectionOf(self)
            .AddProducer(self.Producer)
            .AddTarget(self.Target)
            .AddRage(-30);
          
          return self.EffectId.AsProcessed().AsList();
        }
      });
      
      repo.AddImprint(EffectTypeId.MorzokPenalty, new EffectImprint(EffectKind.ResistChange)
      {
        Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Negative,
        Targeting = EffectTargeting.SetsExternally,
        Element = Element.Meta,
        EffectValue = -.3f,
        FxPrefabPath = "Visuals/Fx/ResistDownFx/ResistDownEffectBlood",
        PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
        Affect = (self, _, _, _) =>
        {
          // Reapplies the blood resist-change status with this effect's -0.3 value, passing its
          // own effect id and true. Value, time left and duration are all set with Replace, so
          // each application sets the timer to 80.
          StatusBuilder
            .ReapplyStatus(EffectDescription.FromId(EffectTypeId.ChangeResistBlood), self.Producer, self.Target, self.EffectId, true)
            .ReplaceEffectValue(self.EffectValue)
            .ReplaceTimeLeft(80)
            .ReplaceDuration(80);
          
          return self.EffectId.AsProcessed().AsList();
        }
      });
    }
  }
}
