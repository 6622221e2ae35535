/*
 * Registers five fire-vibrance effect imprints on the repository, each of which acts only when the
 * effect is the initiator. Every Affect looks up a FireDot-kind status on the initiator's target
 * and hands off to repo.CreateSelfVibrance when there is none. Otherwise it turns that status's
 * EffectValue into a payoff (a blast, a damage hit with an absorption penalty, an attack buff, or
 * a barrier) and flags the status as unapplied. Four of the five also create an affection on the
 * producer carrying a cooldown reset for the spell link. AbsorptionPenalty maps the dot value onto
 * tiered penalties for the blast variant.
 */
using System.Collections.Generic;
using System.Linq;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.StaticData;
using EntityIds = Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.Entitas;
using CodeBase.Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using StaticData.Repositories.Effects;
using StaticData.Repositories.Effects.EffectBuilding;

namespace CodeBase.StaticData.Repositories.Effects
{
  public class FireVibrances
  {
    public static void AddTo(EffectRepository repo)
    {
      repo.AddImprint(EntityIds.EffectTypeId.RadialBlastWaveVibrance, new EffectImprint(EntityIds.EffectKind.FireVibrance)
      {
        Targeting = EffectTargeting.SetsExternally,
        Category = EffectCategory.Negative,
        Element = Element.Fire,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // The lookup is by status kind on the initiator's target, so any FireDot-kind status
          // counts. Its EffectValue scales everything in the else branch.
          EffectEntity status = initiator.Target.Status(EntityIds.EffectKind.FireDot);
          
          if (status == null)
          {
            // With no burn to consume, the repository's shared self-vibrance path handles the
            // effect instead.
            repo.CreateSelfVibrance(self, initiator);
          }
          else
          {
            status.isUnapplied = true;
            // The affection targets the producer, not the burned enemy, so the cooldown reset
            // lands on the caster's spell link.
            CreateAffectionEntity.AsAffectionOf(self)
              .ReplaceTarget(self.Producer)
              .AddCooldownReset(self.SpellLink);
            
            // Blast damage is ten times the dot's value; for example, a dot value of 4 gives a
            // RadialBlastWave effect with 40 damage, spawned at the initiator's world position.
            float damage = 10 * status.EffectValue;
            CreateEffectEntity.AsEffect(EffectDescription.FromId(EntityIds.EffectTypeId.RadialBlastWave), self.Producer, true, initiator.WorldPosition, damage, 0f);
            initiator.PlayRippleFx();
          }

          return self.EffectId.AsProcessed().AsList();
        }
      });
      
      repo.AddImprint(EntityIds.EffectTypeId.FireBlast, new EffectImprint(EntityIds.EffectKind.FireVibrance)
      {
        Category = EffectCategory.Negative,
        Targeting = EffectTargeting.SetsExternally,
        Element = Element.Fire,
        EffectValue = 1,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // The base comes from the imprint's EffectValue, which is 1 unless overridden. The dot
          // bonus is added below.
          float damage = self.EffectValue;

          EffectEntity status = initiator.Target.Status(EntityIds.EffectKind.FireDot);

          if (status == null)
          {
            repo.CreateSelfVibrance(self, initiator);
          }
          else
          {
            // The dot contributes six per point; with a dot value of 5 and the default base,
            // damage becomes 1 + 30 = 31 before spell-power scaling.
            damage += status.EffectValue * 6;
            status.isUnapplied = true;

            // Counts the ChangeAbsorption statuses on self.Target whose applier prototype is
            // FireBlast. This decides whether another one may be added.
            int statusCount = self.Target.ActiveStatuses().Where(x =>
                x.hasApplierPrototypeId && x.ApplierPrototypeId == EntityIds.EffectTypeId.FireBlast)
              .Count(x => x.Prototype == EntityIds.EffectTypeId.ChangeAbsorption);
            
            float duration = 30;
            // Thresholds must stay in ascending order because AbsorptionPenalty returns the first
            // tier whose threshold is at least the dot value.
            var penalties = new List<StatusPenalty>()
            {
              new StatusPenalty(3, -0.05f),
              new StatusPenalty(6, -0.08f),
              new StatusPenalty(8, -0.13f),
              new StatusPenalty(14, -0.20f),
            };
            // For example, a dot value of 5 fails the 3 tier and matches 6, giving -0.08. Any
            // value above 14 falls through to -0.25.
            float effectValue = AbsorptionPenalty(status.EffectValue, penalties, -0.25f);

            // A new status is applied while zero or one exists, so at most two FireBlast-applied
            // ChangeAbsorption statuses build up. After that, the existing one found by prototype
            // and applier is overwritten and its timer reset to 30.
            if (statusCount < 2)
            {
              StatusBuilder.ApplyStatus(EffectDescription.FromId(EntityIds.EffectTypeId.ChangeAbsorption), self.Producer, self.Target, self.EffectId)
                .ReplaceEffectValue(effectValue)
                .AddTimeLeft(duration)
                .AddDuration(duration);
            }
            else
            {
              self.Target.Status(EntityIds.EffectTypeId.ChangeAbsorption, EntityIds.EffectTypeId.FireBlast)
                .ReplaceEffectValue(effectValue)
                .ReplaceTimeLeft(duration);
            }

            // Damage is scaled by spell power only here, after the dot bonus, so the bonus is
            // scaled too.
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddDamageDealt(damage.ScaledBySpellPower(self))
              .ReplaceElement(Element.Fire)
              .isEffectDamage = true;

            CreateEntity.AsEffectFx("Visuals/Fx/Blast/Blast_Fire", self.WorldPosition);
          }

          return self.EffectId.AsProcessed().AsList();
        }
      });
      
      repo.AddImprint(EntityIds.EffectTypeId.FireBuffVibrance, new EffectImprint(EntityIds.EffectKind.FireVibrance)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.SetsExternally,
        Element = Element.Fire,
        EffectValue = 15,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          EffectEntity status = initiator.Target.Status(EntityIds.EffectKind.FireDot);

          if (status == null)
          {
            repo.CreateSelfVibrance(self, initiator);
          }
          else
          {
            Assets.CodeBase.Common.Game.Sound.PlayOnce("Common/SoundFx/spells/spell_radiance");
            EffectEntity buff = self.Producer.Status(
              EntityIds.EffectTypeId.FireStrokesOnAttack2,
              self.Prototype,
              true);
            // The buff value is a fifth of the dot value; a dot value of 10 yields 2.
            float buffValue = 0.2f * status.EffectValue;

            // A missing buff gets a fresh 10-second status applied to the producer itself. An
            // existing buff is overwritten only when it has 10 seconds or less left, so a
            // longer-running buff keeps both its value and its timer.
            if (buff == null)
            {
              StatusBuilder.ApplyStatus(EffectDescription.FromId(EntityIds.EffectTypeId.FireStrokesOnAttack2), self.Producer, self.Producer, self.EffectId)
                .ReplaceEffectValue(buffValue)
                .AddTimeLeft(10)
                .AddDuration(10);
            } else if (buff.TimeLeft <= 10)
            {
              buff.ReplaceEffectValue(buffValue);
              buff.ReplaceTimeLeft(10f);
              buff.ReplaceDuration(10f);
            }

            // The effect is positioned from the appearance's transform, so it is skipped when the
            // producer has no appearance.
            if (self.Producer.Appearance != null)
            {
              CreateEntity.AsEffectFx("Visuals/Fx/SpellFxs/FX_attack_up",
                self.Producer.Appearance.transform.position);
            }

            CreateAffectionEntity.AsAffectionOf(self)
              .ReplaceTarget(self.Producer)
              .AddCooldownReset(self.SpellLink);

            status.isUnapplied = true;
            CreateEntity.AsCameraShake();
            initiator.PlayRippleFx();
          }

          return self.EffectId.AsProcessed().AsList();
        }
      });      
      
      repo.AddImprint(EntityIds.EffectTypeId.ElementalBarrierVibrance, new EffectImprint(EntityIds.EffectKind.ElementShield)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.SetsExternally,
        Element = Element.Fire,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          EffectEntity status = initiator.Target.Status(EntityIds.EffectKind.FireDot);

          if (status == null)
          {
            repo.CreateSelfVibrance(self, initiator);
          }
          else
          {
            // Barrier capacity is five times the dot value; a dot value of 8 gives a MaxAbsorbed
            // of 40 for 15 seconds.
            float absorptionValue = 5 * status.EffectValue;
            EffectEntity buff = self.Producer.Status(EntityIds.EffectTypeId.ElementalBarrier);

            if (buff == null)
            {
              StatusBuilder.ApplyStatus(EffectDescription.FromId(EntityIds.EffectTypeId.ElementalBarrier), self.Producer, self.Producer, self.EffectId)
                .ReplaceMaxAbsorbed(absorptionValue)
                .AddTimeLeft(15)
                .AddDuration(15);
            } else if (buff.TimeLeft <= 15)
            {
              // A refresh also resets Absorbed to 0, so the barrier returns to full capacity along
              // with the new maximum. This only happens when the current barrier has 15 seconds or
              // less remaining.
              buff.ReplaceTimeLeft(15f);
              buff.ReplaceDuration(15f);
              buff.ReplaceMaxAbsorbed(absorptionValue);
              buff.ReplaceAbsorbed(0f);
            }

            CreateAffectionEntity.AsAffectionOf(self)
              .ReplaceTarget(self.Producer)
              .AddCooldownReset(self.SpellLink);

            status.isUnapplied = true;
            CreateEntity.AsCameraShake();
            initiator.PlayRippleFx();
          }

          return self.EffectId.AsProcessed().AsList();
        }
      });      
      
      repo.AddImprint(EntityIds.EffectTypeId.RadianceBarrierVibrance, new EffectImprint(EntityIds.EffectKind.FireVibrance)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.SetsExternally,
        Element = Element.Radiance,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // Although the imprint's element is Radiance, the consumed status is still looked up by
          // the FireDot kind.
          EffectEntity status = initiator.Target.Status(EntityIds.EffectKind.FireDot);

          if (status == null)
          {
            repo.CreateSelfVibrance(self, initiator);
          }
          else
          {
            // Both capacity and duration scale with the dot value; a dot value of 4 gives 120
            // absorption lasting 10 seconds.
            float absorptionValue = 30 * status.EffectValue;
            EffectEntity buff = self.Producer.Status(EntityIds.EffectTypeId.RadianceBarrier);
            float duration = 2.5f * status.EffectValue;

            if (buff == null)
            {
              StatusBuilder.ApplyStatus(EffectDescription.FromId(EntityIds.EffectTypeId.RadianceBarrier), self.Producer, self.Producer, self.EffectId)
                .ReplaceMaxAbsorbed(absorptionValue)
                .AddTimeLeft(duration)
                .AddDuration(duration);
            } else if (buff.TimeLeft <= duration)
            {
              buff.ReplaceTimeLeft(duration);
              buff.ReplaceDuration(duration);
              buff.ReplaceMaxAbsorbed(absorptionValue);
              buff.ReplaceAbsorbed(0f);
            }

            CreateAffectionEntity.AsAffectionOf(self)
              .ReplaceTarget(self.Producer)
              .AddCooldownReset(self.SpellLink);

            status.isUnapplied = true;
            CreateEntity.AsCameraShake();
            initiator.PlayRippleFx();
          }

          return self.EffectId.AsProcessed().AsList();
        }
      });
    }

    /// <summary>
    /// Walks the tiers in list order and returns the penalty of the first whose ValueThreshold is
    /// at least dotValue. The comparison is inclusive, so exactly 3 gives -0.05. If no tier
    /// matches, including when the list is empty, it returns maxValue.
    /// </summary>
    private static float AbsorptionPenalty(float dotValue, List<StatusPenalty> breakValues, float maxValue)
    {
      foreach (StatusPenalty breakValue in breakValues)
      {
        if (dotValue <= breakValue.ValueThreshold)
        {
          return breakValue.Penalty;
        }
      }

      return maxValue;
    }
  }
}
