/*
 * Registers three positive Meta-element imprints with the repository. SelfHeal and HealOnBlock
 * both spawn a separate Simple.Heal initiator effect whose base value of 30 is scaled by spell
 * power. HealOnBlock does so only for blocks landed on its own producer. AnyDotHealVibrance
 * consumes the strongest damage-over-time status on the initiator's target to heal the producer,
 * reset a spell cooldown and play feedback. If there is no such status, it falls back to
 * CreateSelfVibrance. Every Affect here returns its own id marked as processed.
 */
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.Entitas;
using CodeBase.Common;
using CodeBase.StaticData.Repositories.Effects;
using Gameplay.EffectProcessing;
using Affection = Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Mechanics;
using StaticData.Repositories.Effects;
using System.Linq;
using UnityEngine;

namespace Assets.CodeBase.StaticData.Repositories.Effects
{
  public static class Heals
  {
    public static void AddTo(EffectRepository repo)
    {
      repo.AddImprint(EffectTypeId.SelfHeal, new EffectImprint(EffectKind.BloodVibrance)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.Producer,
        Element = Element.Meta,
        EffectValue = 30,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // The heal runs as its own initiator effect from producer to self.Target. Its value
          // replaces whatever Simple.Heal() set with EffectValue, 30, scaled by
          // ScaledBySpellPower.
          CreateEffectEntity.AsInitiatorEffect(
                Simple.Heal(),
                self.Producer,
                self.Target)
              .ReplaceEffectValue(self.EffectValue.ScaledBySpellPower(self));
          return self.EffectId.AsProcessed().AsList();
        }
      });

      repo.AddImprint(EffectTypeId.HealOnBlock, new EffectImprint(EffectKind.BloodVibrance)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.Producer,
        FxPrefabPath = "Visuals/Fx/Heal/heal",
        Element = Element.Meta,
        EffectValue = 30,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => initiatorAffections.OnTarget.AnyWith(t => t.hasBlocked && !t.isSpawningNewSupressed),
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // Blocks marked isSpawningNewSupressed are skipped here as in the prerequisite. Of the
          // rest, only blocks whose target is this effect's producer spawn a heal, one heal per
          // block.
          foreach (AffectionEntity affection in initiatorAffections.OnTarget.Where(t => t.hasBlocked && !t.isSpawningNewSupressed).ToList())
          {
            if (affection.Target == self.Producer)
            {
              CreateEffectEntity.AsInitiatorEffect(
                    Simple.Heal(),
                    self.Producer,
                    self.Target)
                  .ReplaceEffectValue(self.EffectValue.ScaledBySpellPower(self));
            }
          }

          return self.EffectId.AsProcessed().AsList();
        }
      });

      // The targeting is set externally, and Affect reads the target through initiator.Target
      // rather than self.Target.
      repo.AddImprint(EffectTypeId.AnyDotHealVibrance, new EffectImprint(EffectKind.AnyDotVibrance)
      {
        Targeting = EffectTargeting.SetsExternally,
        Category = EffectCategory.Positive,
        Element = Element.Meta,
        AffectionFxPrefabPath = "Visuals/Fx/bleedConsume/bleedConsumeContainer",
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // From the DoT statuses active on the initiator's target, FindMax picks the one with the
          // largest EffectValue. If none exist, bleedEntity is null.
          EffectEntity bleedEntity = initiator.Target.ActiveTimedStatuses()
            .Where(x => x.IsDot())
            .FindMax(x => x.EffectValue);
          if (bleedEntity == null)
          { 
            // With no DoT to consume, the self-vibrance created by the repository replaces the
            // heal, and nothing else below runs.
            repo.CreateSelfVibrance(self, initiator);
            return self.EffectId.AsProcessed().AsList();
          }
          
          // The producer heals itself for five times the consumed DoT's value, not scaled by spell
          // power. For example, a DoT of 4 gives a 20-point heal.
          CreateEffectEntity.AsInitiatorEffect(
                Simple.Heal(),
                self.Producer,
                self.Producer)
              .ReplaceEffectValue(5 * bleedEntity.EffectValue);
          // A second affection on the producer carries a cooldown reset for the effect's
          // SpellLink.
          Affection.CreateAffectionEntity.AsAffectionOf(self).ReplaceTarget(self.Producer).AddCooldownReset(self.SpellLink);

          // Marking the chosen DoT as unapplied is what consumes it; only this single strongest
          // DoT is affected.
          bleedEntity.isUnapplied = true;


          // The fx, camera shake, ripple and sound are played only on the consume path, not on the
          // fallback.
          CreateEntity.AsEffectFx(self.AffectionFxPrefabPath, initiator.WorldPosition);
          CreateEntity.AsCameraShake();
          initiator.PlayRippleFx();
          
          Assets.CodeBase.Common.Game.Sound.PlayOnce("Common/SoundFx/spells/spell_devour");
          return self.EffectId.AsProcessed().AsList();
        }
      });
    }
  }
}
