/*
 * Registers four ice vibrance effect imprints in the repository. Each one fires only when its
 * effect entity is the initiator. It then looks up the IceDot status on the initiator's target,
 * and if there is none it hands off to repo.CreateSelfVibrance. When the status exists, the
 * imprint scales its damage, freeze buildup, buff or barrier by that status's EffectValue and
 * flags the status as unapplied. It returns its own effect id marked as processed. Three of the
 * four also create an affection on the producer that resets the linked spell's cooldown.
 */
using Assets.CodeBase.Common.Extensions;
using Mechanics;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.Entitas;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Gameplay.EffectProcessing.StatusEffects;
using StaticData.Repositories.Effects;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;

namespace CodeBase.StaticData.Repositories.Effects
{
  /// <summary>
  /// Only a static registration helper; AddTo is its sole member.
  /// </summary>
  public class IceVibrances
  {
    /// <summary>
    /// The Affect lambdas capture repo so they can call CreateSelfVibrance when the effect runs,
    /// not just during registration.
    /// </summary>
    public static void AddTo(Assets.CodeBase.StaticData.Repositories.EffectRepository repo)
    {
      repo.AddImprint(EffectTypeId.GlacierGeyserVibrance, new EffectImprint(EffectKind.IceVibrance)
        {
          Targeting = EffectTargeting.SetsExternally,
          EffectValue = 7,
          SecondaryValue = 2,
          Category = EffectCategory.Negative,
          Element = Element.Ice,
          PrerequisitesSatisfied = (self, _, initiator, _) => self.isInitiator,
          Affect = (self, _, initiator, _) =>
          {
            // The IceDot status's EffectValue is the multiplier for everything below; a null
            // result takes the fallback path.
            EffectEntity status = initiator.Target.Status(EffectKind.IceDot);

            if (status == null)
            {
              // With no IceDot to consume, the effect produces a self vibrance and still reports
              // itself processed, so it is not retried.
              repo.CreateSelfVibrance(self, initiator);
              return self.EffectId.AsProcessed().AsList();
            }
            
            // The status is flagged unapplied here, but its EffectValue is still read just below
            // to size the geyser.
            status.isUnapplied = true;
            CreateAffectionEntity.AsAffectionOf(self)
              .ReplaceTarget(self.Producer)
              .AddCooldownReset(self.SpellLink);
            // For an IceDot EffectValue of 3: damage is 7 * 3 = 21 and freeze buildup is 2 * 3 =
            // 6.
            float damage = self.EffectValue * status.EffectValue;
            float freezeBuildup = self.SecondaryValue * status.EffectValue;
            Vector3 pos = initiator.WorldPosition;
            IAffectable player = self.Producer;
            
            // Spawns the follow-up geyser at the initiator's world position, owned by the
            // producer, with damage as its value and freeze buildup as its secondary value.
            EffectDescription.FromId(EffectTypeId.GlacierGeyserNoFrost)
              .AsEffect(player, true, pos, damage)
              .ReplaceSecondaryValue(freezeBuildup);
            
            initiator.PlayRippleFx();
            
            return self.EffectId.AsProcessed().AsList();
          },
        });

      // The imprint's Element is Poison, but the damage affection created below replaces its
      // element with Ice.
      repo.AddImprint(EffectTypeId.IceBlast, new EffectImprint(EffectKind.IceVibrance)
        {
          Category = EffectCategory.Negative,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Poison,
          EffectValue = 1,
          SecondaryValue = 2,
          PrerequisitesSatisfied = (self, _, initiator, _) => self.isInitiator,
          Affect = (self, _, initiator, _) =>
          {
            float damage = self.EffectValue;
            EffectEntity status = initiator.Target.Status(EffectKind.IceDot);

            if (status == null)
            {
              repo.CreateSelfVibrance(self, initiator);
              return self.EffectId.AsProcessed().AsList();
            }
            
            // Damage depends only on the IceDot value, at 8 per point, and it is scaled by spell
            // power when dealt. An EffectValue of 3 gives 24 before scaling.
            damage =
              status.EffectValue * 8;
            
            status.isUnapplied = true;
            
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddDamageDealt(damage.ScaledBySpellPower(self))
              .ReplaceElement(Element.Ice)
              .isEffectDamage = true;
            
            // Same freeze rule as the geyser: SecondaryValue 2 times the IceDot value.
            float freezeBuildup = self.SecondaryValue * status.EffectValue;
            EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer)
              .With(x =>
              {
                x.Effect.Value = freezeBuildup;
              })
              .With(x =>
              {
                // The buildup effect starts at the computed amount and is capped at 100.
                x.Buildup = new BuildupDescription { InitialBuildup = freezeBuildup, Max = 100 };
              })
              .AsEffect(self.Producer, self.Target, true);
            "Visuals/Fx/Blast/Blast_Frost".AsEffectFx(self.WorldPosition);

            return self.EffectId.AsProcessed().AsList();
          },
        });

      repo.AddImprint(EffectTypeId.IceBuffVibrance, new EffectImprint(EffectKind.IceVibrance)
        {
          Category = EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Ice,
          EffectValue = 15,
          SecondaryValue = 2,
          PrerequisitesSatisfied = (self, _, initiator, _) => self.isInitiator,
          Affect = (self, _, initiator, _) =>
          {
            EffectEntity status = initiator.Target.Status(EffectKind.IceDot);

            if (status is null)
            {
              repo.CreateSelfVibrance(self, initiator);
              return self.EffectId.AsProcessed().AsList();
            }

            // Unlike the blast, this path deals no direct damage. It only applies freeze buildup
            // to the target and then buffs the producer.
            float freezeBuildup = self.SecondaryValue * status.EffectValue;
            EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer)
              .With(x =>
              {
                x.Effect.Value = freezeBuildup;
              })
              .With(x =>
              {
                x.Buildup = new BuildupDescription { InitialBuildup = freezeBuildup, Max = 100 };
              })
              .AsEffect(self.Producer, self.Target, true);

            Assets.CodeBase.Common.Game.Sound.PlayOnce("Common/SoundFx/spells/spell_radiance");

            // Looks for an existing ice damage buff on the producer that matches this effect's
            // prototype.
            EffectEntity buff =
              self.Producer.Status(EffectTypeId.AddIceDmgIncrease, self.Prototype, true);

            // For an IceDot value of 4 the buff lasts 2.5 * 4 = 10.
            float buffDuration = 2.5f * status.EffectValue;
            // A new buff gets 40% of the player's calculated damage. An existing buff is only
            // lengthened when its remaining time is at most the new duration, so a longer buff is
            // never shortened. Its value is not recomputed.
            if (buff is null)
              EffectDescription.FromId(EffectTypeId.AddIceDmgIncrease)
                .ApplyStatus(self.Producer, self.Producer, self.EffectId)
                .ReplaceEffectValue(.4f * Assets.CodeBase.Gameplay.Player.Get.CalculateDamage())
                .AddTimeLeft(buffDuration)
                .AddDuration(buffDuration);
            else if (buff.TimeLeft <= buffDuration)
            {
              buff.ReplaceTimeLeft(buffDuration);
              buff.ReplaceDuration(buffDuration);
            }

            // The attack-up visual needs the producer's Appearance transform, so it is skipped
            // when there is none.
            if (self.Producer.Appearance != null)
              "Visuals/Fx/SpellFxs/FX_attack_up".AsEffectFx(self.Producer.Appearance.transform.position);

            CreateAffectionEntity.AsAffectionOf(self)
              .ReplaceTarget(self.Producer)
              .AddCooldownReset(self.SpellLink);
            
            status.isUnapplied = true;
            
            CreateEntity.AsCameraShake();
            initiator.PlayRippleFx();

            return self.EffectId.AsProcessed().AsList();
          },
        });

      repo.AddImprint(EffectTypeId.IceBarrierVibrance, new EffectImprint(EffectKind.IceVibrance)
        {
          Category = EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Ice,
          PrerequisitesSatisfied = (self, _, initiator, _) => self.isInitiator,
          Affect = (self, _, initiator, _) =>
          {
            EffectEntity status = initiator.Target.Status(EffectKind.IceDot);

            if (status is null)
            {
              repo.CreateSelfVibrance(self, initiator);
              return self.EffectId.AsProcessed().AsList();
            }

            // Absorb capacity and duration both scale with the IceDot value. A value of 2 gives 30
            // absorb for 5.
            float absorbMax = 15f * status.EffectValue;

            EffectEntity barrier =
              self.Producer.Status(EffectTypeId.IceBarrier);

            float barrierDuration = 2.5f * status.EffectValue;
            if (barrier is null)
              EffectDescription.FromId(EffectTypeId.IceBarrier)
                .ApplyStatus(self.Producer, self.Producer, self.EffectId)
                .ReplaceMaxAbsorbed(absorbMax)
                .AddTimeLeft(barrierDuration)
                .AddDuration(barrierDuration);
            else if (barrier.TimeLeft <= barrierDuration)
            {
              barrier.ReplaceTimeLeft(barrierDuration);
              barrier.ReplaceDuration(barrierDuration);
              // On refresh the shield's capacity is also updated.
              barrier.ReplaceMaxAbsorbed(absorbMax);
              // Clearing Absorbed restores the full absorb amount.
              barrier.ReplaceAbsorbed(0);
            }

            CreateAffectionEntity.AsAffectionOf(self)
              .ReplaceTarget(self.Producer)
              .AddCooldownReset(self.SpellLink);
            // The IceDot is consumed only after absorb and duration have been derived from it.
            status.isUnapplied = true;
            CreateEntity.AsCameraShake();
            initiator.PlayRippleFx();

            return self.EffectId.AsProcessed().AsList();
          },
        });
    }
  }
}
