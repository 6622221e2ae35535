/*
 * Registers skill-effect imprints. A vibrance consumes a target's strongest damage-over-time
 * status and turns it into a timed empower plus a cooldown reset for its producer. A bare-fist
 * modifier scales the player's strike damage and drains stamina when no weapon is equipped. Two
 * imprints bundle protective statuses with a shared duration. RTSR adds or removes an
 * AmplifyDamageOnLowHP status by comparing HealthFraction against its threshold, and that status's
 * Affect spawns an IncreaseDamage effect.
 */
using Gameplay;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using StaticData.Repositories.Effects;
using static Assets.CodeBase.StaticData.EntityIds.EffectKind;
using static Assets.CodeBase.StaticData.EntityIds.EffectTypeId;
using UnityEngine;
using static Mechanics.DamageOrigin;
using static StaticData.Repositories.Effects.EffectBuilding.StatusBuilder;
using static Assets.CodeBase.Common.Game;
using static Mechanics.Element;
using CodeBase.StaticData.Repositories;
using CodeBase.StaticData.Repositories.Effects;
using static Assets.CodeBase.Common.Extensions.EnumerableExtensions;
using static Mechanics.EffectTargeting;
using Gameplay.EffectProcessing.Affection;
using System.Linq;

namespace Assets.CodeBase.StaticData.Repositories.Effects
{
  using Infrastructure = global::Gameplay.EffectProcessing.Infrastructure;
  public static class FancySkills
  {
    public static void AddTo(EffectRepository repo)
    {
      repo.AddImprint(EnchantEmpowerVibrance, new EffectImprint(AnyDotVibrance)
      {
        Targeting = SetsExternally,
        Category = EffectCategory.Positive,
        Element = Mechanics.Element.Meta,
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
          // Among the initiator target's active timed statuses, keeps only DoTs and picks the one
          // with the largest EffectValue. The null check below handles the case where there is
          // none.
          var pogSTATUS = initiator
            .Target
            .ActiveTimedStatuses()
            .Where(x => x.IsDot())
            .FindMax(x => x.EffectValue);

          // With no DoT to consume, the imprint falls back to the repository's self-vibrance
          // instead.
          if (pogSTATUS == null)
            repo.CreateSelfVibrance(self, initiator);
          else
          {
            // Flags the chosen DoT as unapplied, so the empower below is paid for by that status.
            pogSTATUS.isUnapplied = true;
            // An affection retargeted at the producer resets the cooldown of the spell linked to
            // this effect.
            CreateAffectionEntity
              .AsAffectionOf(self)
              .ReplaceTarget(self.Producer)
              .AddCooldownReset(self.SpellLink);

            // Example: a DoT with EffectValue 4 gives duration 8. The empower on the producer then
            // has EffectValue 1, with TimeLeft and Duration both 8.
            var duration = pogSTATUS.EffectValue * 2;
            EffectDescription
              .FromId(EnchantEmpower)
              .ReapplyStatus(self.Producer, self.Producer, self.EffectId)
              .ReplaceEffectValue(1)
              .ReplaceTimeLeft(duration)
              .ReplaceDuration(duration);

            Assets.CodeBase.Common.Game.Sound.PlayOnce($"Common/SoundFx/spells/spell_radiance");

            initiator.PlayRippleFx();
          }

          return self.EffectId.AsProcessed().AsList();
        }
      });

      // Fires only for the player's FastStrike or StrongStrike attack, and only when the strike
      // already produced player-owned damage on the target.
      repo.AddImprint(BareFistDamage, new EffectImprint(OnHitEffect)
      {
        Element = Physical,
        Targeting = SetsExternally,
        EffectValue = 1.5f, //multiplies melee hit
        SecondaryValue = 2f,

        PrerequisitesSatisfied = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
          initiator.Producer == Gameplay.Player.Get
          && initiator.hasAttackLink
          && initiator.hasOrigin
          && initiator.Origin is FastStrike or StrongStrike
          && initiatorAffections.OnTarget.Any(affection =>
            affection.hasDamageDealt
            && affection.Producer == Gameplay.Player.Get
          )
        ,
        Affect = (
          EffectEntity self,
          Infrastructure.Systems.Affections affections,
          EffectEntity initiator,
          Infrastructure.Systems.Affections initiatorAffections
        ) =>
        {
          // With a weapon equipped nothing changes, but the effect is still returned as processed.
          if (!Assets.CodeBase.Common.Game.Gear.WeaponIsEquipped)
          {
            // Scales every player-owned damage affection on the target in place. Example: 20
            // damage * 1.5 = 30.
            initiatorAffections
              .OnTarget
              .Where(damage =>
                damage.hasDamageDealt
                && damage.Producer == Gameplay.Player.Get
              )
              .ForEach(x => x.ReplaceDamageDealt(x.DamageDealt * self.EffectValue));

            // Mathf.Abs followed by negation always makes this a stamina drain: SecondaryValue 2
            // becomes -2. It is marked Negative because it costs the attacker.
            CreateAffectionEntity
              .AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStaminaRestored(-1 * Mathf.Abs(self.SecondaryValue))
              .ReplaceCategory(EffectCategory.Negative);
          }

          return self.EffectId.AsProcessed().AsList();
        }
      });

      repo.AddImprint(IgnoreAndReflectPhysDamage, new EffectImprint(ApplyEffect)
      {
        Category = EffectCategory.Positive,
        Element = Mechanics.Element.Meta,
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
          // Both statuses go on the same target, with TimeLeft and Duration both set to this
          // effect's EffectValue, so they expire together.
          ApplyStatus(IgnorePhysDamage, self.Target, self)
            .AddTimeLeft(self.EffectValue)
            .AddDuration(self.EffectValue);
          ApplyStatus(ReflectPhysDamage, self.Target, self)
            .AddTimeLeft(self.EffectValue)
            .AddDuration(self.EffectValue);
          return self.EffectId.AsProcessed().AsList();
        }
      });

      repo.AddImprint(ArmorAndIgnoreLowPhysDamage, new EffectImprint(ApplyEffect)
      {
        Category = EffectCategory.Positive,
        Element = Mechanics.Element.Meta,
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
          // The armor change keeps whatever EffectValue ApplyStatus gives it. Only the ignore
          // status below is overridden, to .3.
          ApplyStatus(ChangeArmorPercentage, self.Target, self)
            .AddTimeLeft(self.EffectValue)
            .AddDuration(self.EffectValue);
          ApplyStatus(IgnorePhysDamage, self.Target, self)
            .AddTimeLeft(self.EffectValue)
            .AddDuration(self.EffectValue)
            .ReplaceEffectValue(.3f);
          return self.EffectId.AsProcessed().AsList();
        }
      });

      repo.AddImprint(RTSR, new EffectImprint(ApplyEffect)
      {
        Targeting = SetsExternally,
        Category = EffectCategory.Positive,
        Element = Mechanics.Element.Meta,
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
          // EffectValue acts as a health threshold. Example: 25 of 100 HP gives 0.25, so a
          // threshold of 0.4 applies the amplify status. A single HasStatus check keeps it from
          // stacking.
          if (HealthFraction(self.Target) < self.EffectValue)
          {
            if (!self.Target.HasStatus(AmplifyDamageOnLowHP))
              ApplyStatus(AmplifyDamageOnLowHP, self.Target, self)
                .ReplaceEffectValue(2.0f);
          }
          else if (self.Target.HasStatus(AmplifyDamageOnLowHP))
          {
            // At or above the threshold, every copy is destroyed. ToList snapshots them first, so
            // destroying does not alter the sequence being walked.
            foreach (var eff in self.Target.AllStatuses(AmplifyDamageOnLowHP).ToList())
              eff.Destroy();
          }
          
          return self.EffectId.AsProcessed().AsList();
        }
      });
      
      repo.AddImprint(AmplifyDamageOnLowHP, new EffectImprint(ApplyEffect)
      {
        Category = EffectCategory.Positive,
        Targeting = SetsExternally,
        Element = Mechanics.Element.Meta,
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
          // Each run spawns an IncreaseDamage initiator effect on the target, using this status's
          // EffectValue (2.0 when RTSR created it).
          CreateEffectEntity
            .AsInitiatorEffect(Simple.IncreaseDamage(), self.Producer, self.Target)
            .ReplaceEffectValue(self.EffectValue)
            ;
          return self.EffectId.AsProcessed().AsList();
        }
      });
    }

    /// <summary>
    /// Current HP divided by effective max HP. Example: 30 / 120 = 0.25.
    /// </summary>
    internal static float HealthFraction(Gameplay.Mechanics.IAffectable target) =>
      target.CurrentHp / target.MainStats[Mechanics.StatsMain.MaxHp].Effective;
  }
}
