/*
 * Registers six effect imprints into an EffectRepository: one damage vibrance, four
 * resistance-break vibrances and a radiance blast. Each imprint only proceeds when its effect
 * entity is the initiator, and its Affect lambda first looks for a RadianceDot status on the
 * initiator's target. If none is found, it hands off to repo.CreateSelfVibrance and stops there.
 * Otherwise it turns the dot's EffectValue into a payoff, marks the dot isUnapplied so it is
 * consumed, and in the vibrances resets the producer's spell cooldown. Every lambda returns its
 * own effect id marked processed as a one-element list, and the four break vibrances share
 * BreakChanceLogic to map the dot value onto a resistance change.
 */
using System.Collections.Generic;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.StaticData;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.Entitas;
using CodeBase.Gameplay.EffectProcessing.Common;
using CodeBase.StaticData.Repositories.Effects;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;

namespace StaticData.Repositories.Effects
{
    /// <summary>
    /// Stateless holder for the radiance vibrance and blast definitions; the lambdas capture the
    /// repo passed to AddTo and use it later when the effects run.
    /// </summary>
    public class RadianceVibrances
    {
        /// <summary>
        /// Must be called once per repository before these effect ids are requested; each
        /// AddImprint call keys an imprint by its EffectTypeId.
        /// </summary>
        public static void AddTo(EffectRepository repo)
        {
            // Damage vibrance: converts the target's radiance dot into direct damage plus a timed
            // damage-increase status on the producer. The EffectValue of 15 set here is not read
            // anywhere in this lambda.
            repo.AddImprint(EffectTypeId.RadianceDamageBuffVibrance, new EffectImprint(EffectKind.RadianceVibrance)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Radiance,
                EffectValue = 15,
                PrerequisitesSatisfied =
                    (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections)
                    =>
                {
                    // The dot is looked up on the initiator's target, not on self, so the whole
                    // payoff depends on that target carrying a RadianceDot status.
                    EffectEntity dot = initiator.Target.Status(EffectKind.RadianceDot);
                    if (dot == null)
                    {
                        // Without a dot there is nothing to consume, so the fallback vibrance is
                        // created instead and none of the damage, buff or cooldown reset below
                        // happens.
                        repo.CreateSelfVibrance(self, initiator);
                        return self.EffectId.AsProcessed().AsList();
                    }

                    // Damage scales linearly with the dot's value: a dot with EffectValue 3 yields
                    // 5 × 3 = 15 damage.
                    float damage = 5 * dot.EffectValue;

                    // The damage is issued as an affection entity rather than applied directly, so
                    // later affection processing resolves it against the initiator's target as
                    // radiance effect damage.
                    CreateAffectionEntity.AsAffectionOf(self).AddProducer(self.Producer).AddTarget(initiator.Target)
                        .AddDamageDealt(damage).ReplaceElement(Element.Radiance).isEffectDamage = true;

                    CreateEntity.AsEffectFx("Visuals/Fx/Radiance/radiance_strike", initiator.WorldPosition);
                    Assets.CodeBase.Common.Game.Sound.PlayOnce("Common/SoundFx/spells/spell_radiance");

                    // The buff status is read from the producer (the caster), because the damage
                    // increase is granted to the caster and not to the enemy.
                    EffectEntity effectStatus =
                        self.Producer.Status(EffectTypeId.AddRadianceDmgIncrease);

                    // Buff length also scales with the dot: EffectValue 3 gives 2.5 × 3 = 7.5
                    // seconds.
                    float duration = 2.5f * dot.EffectValue;
                    // A new status gets its value from 40% of the player's current calculated
                    // damage, fixed when the status is applied. An existing status keeps its old
                    // value and only has its timer raised, and only if its remaining time does not
                    // exceed the new duration, so a longer running buff is never shortened.
                    if (effectStatus == null)
                    {
                        // The status is applied from the producer to the producer, with
                        // self.EffectId passed as the source.
                        StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.AddRadianceDmgIncrease),
                                self.Producer, self.Producer, self.EffectId)
                            .ReplaceEffectValue(0.40f * Player.Get.CalculateDamage())
                            .AddTimeLeft(duration)
                            .AddDuration(duration);
                    }
                    else if (effectStatus.TimeLeft <= duration)
                    {
                        // TimeLeft and Duration are replaced together so the remaining and total
                        // time stay consistent after the refresh.
                        effectStatus.ReplaceTimeLeft(duration);
                        effectStatus.ReplaceDuration(duration);
                    }

                    // The buff visual needs a world position from the producer's Appearance;
                    // producers without one still get the buff, only the effect is skipped.
                    if (self.Producer.Appearance != null)
                    {
                        CreateEntity.AsEffectFx("Visuals/Fx/SpellFxs/FX_attack_up",
                            self.Producer.Appearance.transform.position);
                    }

                    // The cooldown reset goes through a second affection retargeted to the
                    // producer, resetting the spell referenced by self.SpellLink.
                    CreateAffectionEntity.AsAffectionOf(self)
                        .ReplaceTarget(self.Producer)
                        .AddCooldownReset(self.SpellLink);

                    // The dot is flagged isUnapplied after its EffectValue has been read for
                    // damage and duration, so consuming it cannot affect the values computed
                    // above.
                    dot.isUnapplied = true;

                    // Camera shake and the ripple effect on the initiator are feedback only and
                    // happen only on the successful, dot-consuming path.
                    CreateEntity.AsCameraShake();

                    initiator.PlayRippleFx();

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Blood break: consumes the target's radiance dot to apply a 30 second
            // ChangeResistBlood status to that target, with a value picked from the penalty table.
            repo.AddImprint(EffectTypeId.BloodBreakVibrance, new EffectImprint(EffectKind.RadianceVibrance)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Radiance,
                PrerequisitesSatisfied =
                    (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    EffectEntity dot =
                        initiator.Target.Status(EffectKind.RadianceDot);
                    if (dot == null)
                    {
                        repo.CreateSelfVibrance(self, initiator);

                        return self.EffectId.AsProcessed().AsList();
                    }

                    Assets.CodeBase.Common.Game.Sound.PlayOnce("Common/SoundFx/spells/spell_radiance");

                    EffectEntity effectStatus =
                        initiator.Target.Status(EffectTypeId.ChangeResistBlood);

                    // Thresholds must stay in ascending order because BreakChanceLogic returns on
                    // the first threshold that the dot value does not exceed.
                    List<StatusPenalty> penalties = new()
                    {
                        new StatusPenalty(3, -0.05f),
                        new StatusPenalty(6, -0.08f),
                        new StatusPenalty(8, -0.13f),
                        new StatusPenalty(14, -0.20f)
                    };
                    // For example, a dot value of 5 passes 3, stops at 6 and gives -0.08. A value
                    // of 14 gives -0.20, and anything above 14 gets the -0.25 fallback.
                    float value = BreakChanceLogic(dot.EffectValue, penalties, -0.25f);

                    // Unlike the damage buff, this status lands on the initiator's target, since
                    // the resistance change is meant for the enemy.
                    if (effectStatus == null)
                    {
                        StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.ChangeResistBlood),
                                self.Producer, initiator.Target, self.EffectId)
                            .ReplaceEffectValue(value)
                            .AddTimeLeft(30)
                            .AddDuration(30);
                    }
                    else if (effectStatus.TimeLeft <= 30)
                    {
                        // When an existing status has 30 seconds or less left, its timer is reset
                        // to 30 and its value is overwritten with the newly computed one, even if
                        // the new value is smaller in magnitude. A status with more than 30
                        // seconds left is left entirely as is.
                        effectStatus.ReplaceTimeLeft(30);
                        effectStatus.ReplaceDuration(30);
                        effectStatus.ReplaceEffectValue(value);
                    }

                    // The weakness visual is placed on the target's Appearance and skipped when
                    // the target has none.
                    if (initiator.Target.Appearance != null)
                    {
                        CreateEntity.AsEffectFx("Visuals/Fx/attack_down/weakness",
                            initiator.Target.Appearance.transform.position);
                    }

                    CreateAffectionEntity.AsAffectionOf(self)
                        .ReplaceTarget(self.Producer)
                        .AddCooldownReset(self.SpellLink);

                    // The dot is consumed only after BreakChanceLogic has read its value.
                    dot.isUnapplied = true;
                    CreateEntity.AsCameraShake();
                    initiator.PlayRippleFx();

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Fire break: identical flow and penalty table to the blood break, but it reads and
            // applies ChangeResistFire.
            repo.AddImprint(EffectTypeId.FireBreakVibrance, new EffectImprint(EffectKind.RadianceVibrance)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Radiance,
                PrerequisitesSatisfied =
                    (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    EffectEntity dot =
                        initiator.Target.Status(EffectKind.RadianceDot);
                    if (dot == null)
                    {
                        repo.CreateSelfVibrance(self, initiator);

                        return self.EffectId.AsProcessed().AsList();
                    }

                    Assets.CodeBase.Common.Game.Sound.PlayOnce("Common/SoundFx/spells/spell_radiance");

                    EffectEntity effectStatus =
                        initiator.Target.Status(EffectTypeId.ChangeResistFire);

                    List<StatusPenalty> penalties = new()
                    {
                        new StatusPenalty(3, -0.05f),
                        new StatusPenalty(6, -0.08f),
                        new StatusPenalty(8, -0.13f),
                        new StatusPenalty(14, -0.20f)
                    };
                    float value = BreakChanceLogic(dot.EffectValue, penalties, -0.25f);

                    if (effectStatus == null)
                    {
                        StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.ChangeResistFire),
                                self.Producer, initiator.Target, self.EffectId)
                            .ReplaceEffectValue(value)
                            .AddTimeLeft(30)
                            .AddDuration(30);
                    }
                    else if (effectStatus.TimeLeft <= 30)
                    {
                        effectStatus.ReplaceTimeLeft(30);
                        effectStatus.ReplaceDuration(30);
                        effectStatus.ReplaceEffectValue(value);
                    }

                    if (initiator.Target.Appearance != null)
                    {
                        CreateEntity.AsEffectFx("Visuals/Fx/attack_down/weakness",
                            initiator.Target.Appearance.transform.position);
                    }

                    CreateAffectionEntity.AsAffectionOf(self)
                        .ReplaceTarget(self.Producer)
                        .AddCooldownReset(self.SpellLink);

                    dot.isUnapplied = true;

                    CreateEntity.AsCameraShake();

                    initiator.PlayRippleFx();

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Ice break: same flow and table as the other breaks, applied through ChangeResistIce.
            repo.AddImprint(EffectTypeId.IceBreakVibrance, new EffectImprint(EffectKind.RadianceVibrance)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Radiance,
                PrerequisitesSatisfied =
                    (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    EffectEntity dot =
                        initiator.Target.Status(EffectKind.RadianceDot);
                    if (dot == null)
                    {
                        repo.CreateSelfVibrance(self, initiator);

                        return self.EffectId.AsProcessed().AsList();
                    }

                    Assets.CodeBase.Common.Game.Sound.PlayOnce("Common/SoundFx/spells/spell_radiance");

                    EffectEntity effectStatus =
                        initiator.Target.Status(EffectTypeId.ChangeResistIce);

                    List<StatusPenalty> penalties = new()
                    {
                        new StatusPenalty(3, -0.05f),
                        new StatusPenalty(6, -0.08f),
                        new StatusPenalty(8, -0.13f),
                        new StatusPenalty(14, -0.20f)
                    };
                    float value = BreakChanceLogic(dot.EffectValue, penalties, -0.25f);

                    if (effectStatus == null)
                    {
                        StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.ChangeResistIce),
                                self.Producer, initiator.Target, self.EffectId)
                            .ReplaceEffectValue(value)
                            .AddTimeLeft(30)
                            .AddDuration(30);
                    }
                    else if (effectStatus.TimeLeft <= 30)
                    {
                        effectStatus.ReplaceTimeLeft(30);
                        effectStatus.ReplaceDuration(30);
                        effectStatus.ReplaceEffectValue(value);
                    }

                    if (initiator.Target.Appearance != null)
                    {
                        CreateEntity.AsEffectFx("Visuals/Fx/attack_down/weakness",
                            initiator.Target.Appearance.transform.position);
                    }

                    CreateAffectionEntity.AsAffectionOf(self)
                        .ReplaceTarget(self.Producer)
                        .AddCooldownReset(self.SpellLink);

                    dot.isUnapplied = true;

                    CreateEntity.AsCameraShake();

                    initiator.PlayRippleFx();

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Poison break: same flow and table as the other breaks, applied through
            // ChangeResistPoison.
            repo.AddImprint(EffectTypeId.PoisonBreakVibrance, new EffectImprint(EffectKind.RadianceVibrance)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Radiance,
                PrerequisitesSatisfied =
                    (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    EffectEntity dot =
                        initiator.Target.Status(EffectKind.RadianceDot);
                    if (dot == null)
                    {
                        repo.CreateSelfVibrance(self, initiator);

                        return self.EffectId.AsProcessed().AsList();
                    }

                    Assets.CodeBase.Common.Game.Sound.PlayOnce("Common/SoundFx/spells/spell_radiance");

                    EffectEntity effectStatus =
                        initiator.Target.Status(EffectTypeId.ChangeResistPoison);

                    List<StatusPenalty> penalties = new()
                    {
                        new StatusPenalty(3, -0.05f),
                        new StatusPenalty(6, -0.08f),
                        new StatusPenalty(8, -0.13f),
                        new StatusPenalty(14, -0.20f)
                    };
                    float value = BreakChanceLogic(dot.EffectValue, penalties, -0.25f);

                    if (effectStatus == null)
                    {
                        StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.ChangeResistPoison),
                                self.Producer, initiator.Target, self.EffectId)
                            .ReplaceEffectValue(value)
                            .AddTimeLeft(30)
                            .AddDuration(30);
                    }
                    else if (effectStatus.TimeLeft <= 30)
                    {
                        effectStatus.ReplaceTimeLeft(30);
                        effectStatus.ReplaceDuration(30);
                        effectStatus.ReplaceEffectValue(value);
                    }

                    if (initiator.Target.Appearance != null)
                    {
                        CreateEntity.AsEffectFx("Visuals/Fx/attack_down/weakness",
                            initiator.Target.Appearance.transform.position);
                    }

                    CreateAffectionEntity.AsAffectionOf(self)
                        .ReplaceTarget(self.Producer)
                        .AddCooldownReset(self.SpellLink);

                    dot.isUnapplied = true;

                    CreateEntity.AsCameraShake();

                    initiator.PlayRippleFx();

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Radiance blast: a negative effect dealing base damage plus a large bonus from the
            // consumed dot, and draining stamina from non-boss minions. EffectValue is the base
            // damage and SecondaryValue scales the stamina drain.
            repo.AddImprint(EffectTypeId.RadianceBlast, new EffectImprint(EffectKind.RadianceDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Radiance,
                EffectValue = 1,
                SecondaryValue = 1,
                PrerequisitesSatisfied =
                    (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Starts from the imprint's own value, 1 by default, so the blast deals at
                    // least that much when a dot exists.
                    float dmg = self.EffectValue;

                    // The dot is found via the initiator's target, while the damage and stamina
                    // changes below go to self.Target.
                    EffectEntity dot = initiator.Target.Status(EffectKind.RadianceDot);
                    if (dot == null)
                    {
                        // With no dot the blast does no damage at all; it only falls back to the
                        // self vibrance.
                        repo.CreateSelfVibrance(self, initiator);

                        return self.EffectId.AsProcessed().AsList();
                    }

                    // For example, a dot value of 2 gives 1 + 2 × 12 = 25 before spell power
                    // scaling.
                    dmg += dot.EffectValue * 12;
                    // The dot is consumed here, before the stagger and damage steps, which have
                    // already taken its value through dmg or read it again below.
                    dot.isUnapplied = true;

                    // The stagger path runs only when the target's attached game entity has a
                    // MinionController monster that is not a boss. Anything else still takes the
                    // damage.
                    GameEntity owner = self.Target.AttachedEntity();
                    if (owner != null && owner.hasGameMonster
                                      && owner.GameMonster is MinionController monster
                                      && monster != null && !monster.Monster.IsBoss)
                    {
                        // Stamina drain is dot value × SecondaryValue ÷ 2: dot 4 with
                        // SecondaryValue 1 removes 2 stamina.
                        float staggerValue = dot.EffectValue * self.SecondaryValue / 2f;
                        self.Target.ModifyStamina(-1f * staggerValue);

                        // Reaching zero or less triggers a break: the target is interrupted and
                        // the minion staggered.
                        if (self.Target.Stamina <= 0)
                        {
                            self.Target.Interrupt();
                            monster.Stagger();
                            // After the stagger, stamina is increased by the base MaxStamina stat
                            // so the minion can be broken again later.
                            self.Target.ModifyStamina(self.Target.MainStats[StatsMain.MaxStamina].Base);
                            // Plays the parry sound to mark the stagger; it sits inside the
                            // zero-stamina branch, so a drain that does not empty the bar stays
                            // silent.
                            Assets.CodeBase.Common.Game.Sound.PlayParry();
                        }
                    }

                    // Only this blast damage passes through ScaledBySpellPower. It is dealt to
                    // self.Target as radiance effect damage, with the producer as its source.
                    CreateAffectionEntity.AsAffectionOf(self).AddProducer(self.Producer).AddTarget(self.Target)
                        .AddDamageDealt(dmg.ScaledBySpellPower(self)).ReplaceElement(Element.Radiance)
                        .isEffectDamage = true;

                    // The explosion visual is placed at the effect's own world position, not at
                    // the target's appearance.
                    CreateEntity.AsEffectFx("Visuals/Fx/SawExpLightning/ExpLightning_Small",
                        self.WorldPosition);

                    // Returns the blast's id marked processed on both the dot and the damage
                    // paths.
                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }


        /// <summary>
        /// Walks the list in order and returns the penalty of the first entry whose ValueThreshold
        /// is at least dotValue. If no entry matches, or the list is empty, it returns maxValue.
        /// The result depends on list order: an unsorted table could return a smaller penalty for a
        /// larger dot, for example (6, -0.08) placed before (3, -0.05) would give -0.08 for a dot
        /// of 2.
        /// </summary>
        private static float BreakChanceLogic(float dotValue, List<StatusPenalty> breakValues, float maxValue)
        {
            foreach (StatusPenalty break_ in breakValues)
            {
                // The comparison is inclusive, so a dot value exactly on a threshold, such as 8,
                // gets that entry's penalty (-0.13) and not the next one.
                if (dotValue <= break_.ValueThreshold)
                {
                    return break_.Penalty;
                }
            }

            // The fallback covers every value above the last threshold; the callers pass -0.25,
            // one step stronger than the table's last -0.20.
            return maxValue;
        }
    }
}
