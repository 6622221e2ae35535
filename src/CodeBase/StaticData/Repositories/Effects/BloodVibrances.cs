/*
 * Registers six blood-vibrance imprints in an EffectRepository, and each one is keyed by its
 * EffectTypeId. Every imprint has externally set targeting and runs its Affect only when the
 * effect is the initiator. That Affect looks for a BloodDot status on the initiator's target and
 * falls back to repo.CreateSelfVibrance when there is none. Otherwise it consumes the dot by
 * flagging it unapplied and turns the dot's EffectValue into delayed explosion damage, a heal,
 * regen boosts, life drain or a blood damage buff. Each Affect returns its own effect id marked as
 * processed, whichever branch ran.
 */
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.StaticData.Repositories.Effects;
using Common;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using StaticData.Repositories.Effects;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;
using Assets.CodeBase.StaticData.EntityIds;

namespace CodeBase.StaticData.Repositories.Effects
{
    public class BloodVibrances
    {
        /// <summary>
        /// Each chained AddImprint call registers one imprint, so every type id here maps to a
        /// separate EffectKind.BloodVibrance imprint with its own Affect.
        /// </summary>
        public static void AddTo(EffectRepository repo)
        {
            repo
                .AddImprint(EffectTypeId.BloodExplosionVibrance, new EffectImprint(EffectKind.BloodVibrance)
                {
                    Targeting = Mechanics.EffectTargeting.SetsExternally,
                    EffectValue = 1f,
                    Category = EffectCategory.Negative,
                    Element = Mechanics.Element.Blood,
                    PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                    Affect = (self, affections, initiator, initiatorAffections) =>
                    {
                        // The blood dot is read from the initiator's Target, not from the
                        // initiator itself, and a null result means that target carries no
                        // BloodDot status.
                        var bloodDots = initiator.Target.Status(EffectKind.BloodDot);
                        // When there is no dot, nothing is consumed and the self-vibrance fallback
                        // runs instead.
                        if (bloodDots == null)
                            repo.CreateSelfVibrance(self, initiator);
                        else
                        {
                            // Spell power scales the whole sum, dot contribution included; for
                            // example, a base of 1 and a dot value of 4 give 1 + 24 = 25 before
                            // scaling.
                            var damage = (self.EffectValue + 6 * bloodDots.EffectValue).ScaledBySpellPower(self);
                            // The dot is flagged as consumed right away, before the delayed
                            // damage, so it is consumed even if that damage never happens.
                            bloodDots.isUnapplied = true;
                            // Position and producer are copied into locals so the delayed callback
                            // uses the values read at cast time rather than reading them from self
                            // later.
                            var position = initiator.WorldPosition;
                            var producer = self.Producer;
                            // The explosion visual appears at once, while the damage and camera
                            // shake come only after the delay below.
                            Assets.Entitas.CreateEntity.AsEffectFx("Visuals/Fx/BloodExplosion/BloodExplosion", position);
                            // The explosion imprint is fetched from repo only when this callback
                            // runs, so EffectTypeId.Explosion must be registered by then.
                            Delay.For(0.85f).Then(() =>
                            {
                                // If the captured producer is null, the callback does nothing,
                                // although the dot was already consumed and the visual already
                                // spawned.
                                if (producer != null)
                                {
                                    Assets.Entitas.CreateEntity.AsCameraShake();
                                    CreateEffectEntity.AsEffect(repo.ImprintFor(EffectTypeId.Explosion), producer, true, position, damage);
                                }
                            });
                        }

                        // This return is reached on both branches, so the vibrance counts as
                        // processed even when only the fallback ran.
                        return self.EffectId.AsProcessed().AsList();
                    }
                });

            // Works the same as the first explosion except for the base value of 25 and the larger
            // visual; for example, a dot value of 4 gives 25 + 24 = 49 before spell power scaling.
            repo
                .AddImprint(EffectTypeId.BloodExplosionVibrance2, new EffectImprint(EffectKind.BloodVibrance)
                {
                    Targeting = Mechanics.EffectTargeting.SetsExternally,
                    EffectValue = 25f,
                    Category = EffectCategory.Negative,
                    Element = Mechanics.Element.Blood,
                    PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                    Affect = (self, affections, initiator, initiatorAffections) =>
                    {
                        var bloodDots = initiator.Target.Status(EffectKind.BloodDot);
                        if (bloodDots == null)
                            repo.CreateSelfVibrance(self, initiator);
                        else
                        {
                            var damage = (self.EffectValue + 6 * bloodDots.EffectValue).ScaledBySpellPower(self);
                            bloodDots.isUnapplied = true;
                            var position = initiator.WorldPosition;
                            var producer = self.Producer;
                            Assets.Entitas.CreateEntity.AsEffectFx("Visuals/Fx/BloodExplosion/BloodExplosion_big", position);
                            Delay.For(0.85f).Then(() =>
                            {
                                if (producer != null)
                                {
                                    Assets.Entitas.CreateEntity.AsCameraShake();
                                    CreateEffectEntity.AsEffect(repo.ImprintFor(EffectTypeId.Explosion), producer, true, position, damage);
                                }
                            });
                        }

                        return self.EffectId.AsProcessed().AsList();
                    }
                });

            repo.AddImprint(EffectTypeId.BloodHealVibrance, new EffectImprint(EffectKind.BloodVibrance)
            {
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Mechanics.Element.Blood,
                AffectionFxPrefabPath = "Visuals/Fx/bleedConsume/bleedConsumeContainer",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var bloodDots = initiator.Target.Status(EffectKind.BloodDot);
                    if (bloodDots == null)
                        repo.CreateSelfVibrance(self, initiator);
                    else
                    {
                        // The heal is four times the dot value with no spell power scaling, and
                        // the producer is both source and target; for example, a dot value of 3
                        // heals 12.
                        Simple.Heal().AsInitiatorEffect(self.Producer, self.Producer)
                            .ReplaceEffectValue(4 * bloodDots.EffectValue);
                        // An affection of this effect is aimed back at the producer and carries a
                        // cooldown reset for the linked spell.
                        self.AsAffectionOf()
                            .ReplaceTarget(self.Producer)
                            .AddCooldownReset(self.SpellLink);
                        bloodDots.isUnapplied = true;
                        // The visual comes from this imprint's AffectionFxPrefabPath and is placed
                        // at the initiator, while the heal goes to the producer.
                        Assets.Entitas.CreateEntity.AsEffectFx(self.AffectionFxPrefabPath, initiator.WorldPosition);
                        Assets.Entitas.CreateEntity.AsCameraShake();
                        initiator.PlayRippleFx();
                        Assets.CodeBase.Common.Game.Sound.PlayOnce("Common/SoundFx/spells/spell_devour");
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            repo.AddImprint(EffectTypeId.HpStaminaRegenVibrance, new EffectImprint(EffectKind.BloodVibrance)
            {
                Category = EffectCategory.Positive,
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Element = Mechanics.Element.Blood,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var bloodDots = initiator.Target.Status(EffectKind.BloodDot);
                    if (bloodDots == null)
                        repo.CreateSelfVibrance(self, initiator);
                    else
                    {
                        // The duration grows linearly with the dot value; for example, a dot value
                        // of 4 gives 2.5 × 4 = 10 for both regen statuses.
                        var duration = 2.5f * bloodDots.EffectValue;
                        // The HP regen status is reapplied on the producer with a value of twice
                        // the producer's current effective HPRegen, read at this moment.
                        EffectDescription.FromId(EffectTypeId.IncreaseHPRegen)
                            .ReapplyStatus(self.Producer, self.Producer)
                            .ReplaceEffectValue(self.Producer.MainStats[Mechanics.StatsMain.HPRegen].Effective * 2)
                            .ReplaceDuration(duration)
                            .ReplaceTimeLeft(duration);
                        
                        // The stamina status uses the Base value of StaminaRegenFreq times three,
                        // not the effective value as the HP status above does.
                        EffectDescription.FromId(EffectTypeId.IncreaseStaminaRegen)
                            .ReapplyStatus(self.Producer, self.Producer)
                            .ReplaceEffectValue(self.Producer.MainStats[Mechanics.StatsMain.StaminaRegenFreq].Base * 3)
                            .ReplaceDuration(duration)
                            .ReplaceTimeLeft(duration);
                        
                        // Unlike the other imprints, this one calls AddTarget instead of
                        // ReplaceTarget on the affection.
                        self.AsAffectionOf()
                            .AddTarget(self.Producer)
                            .AddCooldownReset(self.SpellLink);
                        bloodDots.isUnapplied = true;
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            repo.AddImprint(EffectTypeId.LifeDrainVibrance, new EffectImprint(EffectKind.BloodVibrance)
            {
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                EffectValue = 25f,
                Category = EffectCategory.Negative,
                Element = Mechanics.Element.Blood,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var bloodDots = initiator.Target.Status(EffectKind.BloodDot);
                    if (bloodDots == null)
                        repo.CreateSelfVibrance(self, initiator);
                    else
                    {
                        // Here spell power scales only the base value, and the dot part is added
                        // unscaled; for example, a base of 25 and a dot value of 4 give scaled(25)
                        // + 12.
                        var damage = (self.EffectValue.ScaledBySpellPower(self) + 3 * bloodDots.EffectValue);
                        bloodDots.isUnapplied = true;
                        // The life drain is built straight from EffectDescription.FromId and
                        // created at once, with no delay and no producer null check.
                        CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.LifeDrain), self.Producer, true, initiator.WorldPosition, damage);
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            repo.AddImprint(EffectTypeId.BloodBuffVibrance, new EffectImprint(EffectKind.BloodVibrance)
            {
                Category = EffectCategory.Positive,
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Element = Mechanics.Element.Ice,
                EffectValue = 15f,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var bloodDots = initiator.Target.Status(EffectKind.BloodDot);
                    if (bloodDots == null)
                        repo.CreateSelfVibrance(self, initiator);
                    else
                    {
                        Assets.CodeBase.Common.Game.Sound.PlayOnce("Common/SoundFx/spells/spell_radiance");
                        // The lookup finds an existing AddBloodDmgIncrease status on the producer
                        // that matches this effect's Prototype, so a repeated cast can refresh
                        // that status instead of stacking a new one.
                        var oldStatus = self.Producer.Status(EffectTypeId.AddBloodDmgIncrease, self.Prototype, true);
                        // For example, a dot value of 2 gives 15 × 2 = 30 for both time left and
                        // duration.
                        var duration = 15 * bloodDots.EffectValue;
                        // A new status takes 30% of the player's calculated damage at cast time,
                        // and an existing status keeps the value it was given when first applied.
                        if (oldStatus == null)
                            EffectDescription.FromId(EffectTypeId.AddBloodDmgIncrease)
                                .ApplyStatus(self.Producer, self.Producer, self.EffectId)
                                .ReplaceEffectValue(0.3f * Assets.CodeBase.Gameplay.Player.Get.CalculateDamage())
                                .AddTimeLeft(duration)
                                .AddDuration(duration);
                        else if (oldStatus.TimeLeft <= duration)
                        {
                            // The time is refreshed only when the new duration is at least the
                            // time left, so a longer remaining buff is never shortened.
                            oldStatus.ReplaceTimeLeft(duration);
                            oldStatus.ReplaceDuration(duration);
                        }

                        // The buff visual needs the producer's Appearance transform for its
                        // position, so it is skipped when there is no Appearance.
                        if (self.Producer.Appearance != null)
                            Assets.Entitas.CreateEntity.AsEffectFx("Visuals/Fx/SpellFxs/FX_attack_up",
                                self.Producer.Appearance.transform.position);
                        self.AsAffectionOf()
                            .ReplaceTarget(self.Producer)
                            .AddCooldownReset(self.SpellLink);

                        // The dot is consumed after the buff and affection are set up, and the
                        // shake and ripple follow on the same frame.
                        bloodDots.isUnapplied = true;
                        Assets.Entitas.CreateEntity.AsCameraShake();
                        initiator.PlayRippleFx();
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }
    }
}
