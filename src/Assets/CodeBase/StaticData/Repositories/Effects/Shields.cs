/*
 * Registers shield-type effect imprints in an effect repository: a proportional block, two flat
 * elemental shields, and pairs where a one-shot initiator effect installs or refreshes a timed
 * status whose imprint applies the actual resist or immunity change. The damage-reducing imprints
 * work on the damage affections that the initiator has already produced. Their prerequisite picks
 * matching damages, and their Affect runs the same filter again, so it acts on the same set. Each
 * Affect returns processed-effect records, which the effect pipeline consumes. AddTo must run
 * against the repository before any of these effect type ids can be looked up.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.StaticData.Repositories.Effects;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using StaticData.Repositories.Effects;
using EffectBuilding = StaticData.Repositories.Effects.EffectBuilding;
using static Assets.CodeBase.Common.Extensions.StaticCleaners;

namespace Assets.CodeBase.StaticData.Repositories.Effects
{
    /// <summary>
    /// Static registry with no state of its own; everything it defines is stored in the repository
    /// passed to AddTo.
    /// </summary>
    public static class Shields
    {
        /// <summary>
        /// Adds one imprint per shield effect type id, seven in all. Calling it twice on the same
        /// repository adds each id a second time, and what happens then depends on how AddImprint
        /// treats existing ids.
        /// </summary>
        public static void AddTo(EffectRepository repo)
        {
            // Proportional block. It matches damage whose Producer is the block's target, which
            // means the block is aimed at the attacker rather than at the entity it protects.
            repo.AddImprint(EffectTypeId.Block,
                new EffectImprint
                {
                    Kind = EffectKind.Block,
                    Element = Element.Physical,

                    Category = EffectCategory.Positive,

                    Targeting = EffectTargeting.SetsExternally,

                    EffectValue = 15,
                    RemainsReadyAfterProcessed = true,

                    PrerequisitesSatisfied = (block, affections, initiator, initiatorAffections) =>
                    {
                        // A block without a target, or aimed at the shared EmptyTarget
                        // placeholder, can never match a producer, so it is rejected before any
                        // affections are scanned.
                        if (block.hasTarget == false || block.Target == EmptyTarget.Instance)
                            return false;

                        // Passes if at least one damage affection in the initiator's on-target
                        // list came from the block's target. Without one, Affect would have
                        // nothing to do.
                        return initiatorAffections.OnTarget.Any(affection =>
                        {
                            return affection.hasDamageDealt && affection.Producer == block.Target;
                        });
                    },
                    Affect = (block, affections, initiator, initiatorAffections) =>
                    {
                        // Repeats the prerequisite's predicate. The query is lazy, so it is
                        // evaluated while the loop below runs and each damage is modified.
                        var relevantDamages = initiatorAffections.OnTarget.Where(damage =>
                        {
                            return damage.hasDamageDealt && damage.Producer == block.Target;
                        });

                        // One processed record is collected per matching damage, so a single block
                        // can be reported against several damage effects in the same pass.
                        var processed = new List<ProcessedEffect>();

                        foreach (var damage in relevantDamages)
                        {
                            var dealt = damage.DamageDealt;
                            // Scales damage by (1 - EffectValue) and clamps it at zero. With a
                            // value of 0.4, 10 dealt becomes 6. Any value of 1 or more, such as
                            // the default 15, leaves zero dealt for positive damage.
                            var resulting = (dealt * (1 - block.EffectValue)).ZeroIfNegative();

                            // The reduced amount overwrites the damage affection itself, so
                            // whatever reads DamageDealt later sees the post-block figure.
                            damage.ReplaceDamageDealt(resulting);

                            // Blocked is the difference before and after the block, for example 10
                            // - 6 = 4. It is recorded on the same damage affection.
                            var blocked = dealt - resulting;
                            damage.ReplaceBlocked(blocked);

                            // Marks the linked attack entity as blocked. If the id no longer
                            // resolves, the null-conditional call skips this quietly.
                            if (initiator.hasAttackLink)
                            {
                                AttackContext()
                                    .GetEntityWithId(initiator.attackLink.Id)
                                    ?.With(a =>
                                    {
                                        a.isBlocked = true;
                                    });
                            }

                            // Stamina cost runs only when the block carries a drain coefficient.
                            // The block's producer loses coeff × blocked; for example, 0.5 × 4
                            // takes 2 stamina.
                            block.Do(b =>
                                    {
                                        b.Producer.ModifyStamina(-1 * block.StaminaDrainCoeff * blocked);
                                    },
                                    when: block.hasStaminaDrainCoeff);

                            // Ties the processed record to the damage's effect link id, which
                            // identifies which damage this block handled.
                            processed.Add(block.EffectId.AsProcessed(damage.effectLink.Id));
                        }

                        return processed;
                    }
                });

            // Flat shield keyed to the protected entity. It matches damage whose Target is the
            // shield's target, unlike Block, which matches by producer.
            repo.AddImprint(EffectTypeId.PoisonShield,
                new EffectImprint
                {
                    Kind = EffectKind.ElementShield,
                    Element = Element.Poison,

                    Category = EffectCategory.Positive,

                    Targeting = EffectTargeting.SetsExternally,

                    EffectValue = 5,
                    RemainsReadyAfterProcessed = true,

                    FxIgnoresNailedPoint = true,
                    FxPrefabPath = "Visuals/Fx/PoisonShield/poison_shield_fx",

                    PrerequisitesSatisfied = (block, affections, initiator, initiatorAffections) =>
                    {
                        // Same guard as Block. An unset or empty target would otherwise match
                        // damage aimed at the placeholder.
                        if (block.hasTarget == false || block.Target == EmptyTarget.Instance)
                            return false;

                        return initiatorAffections.OnTarget.Any(affection =>
                        {
                            // Matches on the damage's Target, so only hits landing on the shielded
                            // entity count.
                            return affection.hasDamageDealt && affection.Target == block.Target;
                        });
                    },
                    Affect = (self, affections, initiator, initiatorAffections) =>
                    {
                        var relevantDamages = initiatorAffections.OnTarget.Where(damage =>
                        {
                            return damage.hasDamageDealt && damage.Target == self.Target;
                        });

                        var processed = new List<ProcessedEffect>();

                        foreach (var damage in relevantDamages)
                        {
                            // Only physical damage is reduced. Other elements still fall through
                            // to the processed record below, so they are reported as handled with
                            // their damage left unchanged.
                            if (damage.Element == Element.Physical)
                            {
                                var dealt = damage.DamageDealt;
                                // Subtracts the flat value and clamps at zero. With a value of 5,
                                // a 12 hit becomes 7 and a 3 hit becomes 0.
                                var resulting = (dealt - self.EffectValue).ZeroIfNegative();

                                damage.ReplaceDamageDealt(resulting);
                                // Blocked is the smaller of the shield value and the damage. For
                                // the examples above that is 5 of 12, and all 3 of 3, never more
                                // than was dealt.
                                damage.ReplaceBlocked(self.EffectValue >= dealt ? dealt : self.EffectValue);

                                if (initiator.hasAttackLink)
                                {
                                    AttackContext()
                                        .GetEntityWithId(initiator.attackLink.Id)
                                        ?.With(a =>
                                        {
                                            a.isBlocked = true;
                                        });
                                }

                                // Each reduced physical hit spawns a PoisonAmplify effect, built
                                // from the shield's target and the damage producer and flagged as
                                // an initiator. This happens once per hit, not once per shield
                                // pass.
                                CreateEffectEntity.AsEffect(
                                    EffectDescription.FromId(EffectTypeId.PoisonAmplify),
                                    self.Target,
                                    damage.Producer,
                                    asInitiator: true);
                            }

                            // Added for every matching damage, whether or not it was physical.
                            processed.Add(self.EffectId.AsProcessed(damage.effectLink.Id));
                        }

                        return processed;
                    }
                });

            // Timed wrapper that installs or refreshes the PoisonShield status on its target for
            // Duration seconds.
            repo.AddImprint(EffectTypeId.PoisonShieldStatus,
                new EffectImprint(EffectKind.ApplyEffect)
                {
                    Category = EffectCategory.Positive,
                    Targeting = EffectTargeting.SetsExternally,
                    Element = Element.Blood,
                    Duration = 30,
                    PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                    Affect = (self, affections, initiator, initiatorAffections) =>
                    {
                        var target = self.Target;

                        // The existing-status lookup decides whether to build a status or refresh
                        // it. Reapplying never stacks a second status, because the lookup finds
                        // the existing one.
                        var status = target.Status(EffectTypeId.PoisonShieldStatus);
                        if (status == null)
                        {
                            // First application: builds the status and gives it time left and
                            // duration equal to this imprint's Duration, which is 30.
                            EffectBuilding.StatusBuilder.ApplyStatus(EffectTypeId.PoisonShield, target, self)
                                            .AddTimeLeft(self.Duration).AddDuration(self.Duration);
                        }
                        else
                        {
                            // Refresh path: the full duration is restored rather than added, so
                            // recasting with 10 seconds left resets the timer to 30, not 40.
                            status.ReplaceTimeLeft(self.Duration).ReplaceDuration(self.Duration);
                        }
                        // A single processed record with no link id, since this effect handles no
                        // damage affection.
                        return self.EffectId.AsProcessed().AsList();
                    }
                });

            // Registered with the same flat-shield logic, values and fx path as PoisonShield, only
            // with the Blood element. A change to one probably needs matching in the other.
            repo.AddImprint(EffectTypeId.BloodShield,
                new EffectImprint
                {
                    Kind = EffectKind.ElementShield,
                    Element = Element.Blood,

                    Category = EffectCategory.Positive,

                    Targeting = EffectTargeting.SetsExternally,

                    EffectValue = 5,
                    RemainsReadyAfterProcessed = true,

                    FxIgnoresNailedPoint = true,
                    FxPrefabPath = "Visuals/Fx/PoisonShield/poison_shield_fx",

                    PrerequisitesSatisfied = (block, affections, initiator, initiatorAffections) =>
                    {
                        // Same target guard as the other shields.
                        if (block.hasTarget == false || block.Target == EmptyTarget.Instance)
                            return false;

                        return initiatorAffections.OnTarget.Any(affection =>
                        {
                            return affection.hasDamageDealt && affection.Target == block.Target;
                        });
                    },
                    Affect = (self, affections, initiator, initiatorAffections) =>
                    {
                        var relevantDamages = initiatorAffections.OnTarget.Where(damage =>
                        {
                            return damage.hasDamageDealt && damage.Target == self.Target;
                        });

                        var processed = new List<ProcessedEffect>();

                        foreach (var damage in relevantDamages)
                        {
                            // The element check is on the damage, not on the shield, so this Blood
                            // shield also reduces only physical hits.
                            if (damage.Element == Element.Physical)
                            {
                                var dealt = damage.DamageDealt;
                                var resulting = (dealt - self.EffectValue).ZeroIfNegative();

                                damage.ReplaceDamageDealt(resulting);
                                // Blocked is capped at the damage dealt, the same as in
                                // PoisonShield.
                                damage.ReplaceBlocked(self.EffectValue >= dealt ? dealt : self.EffectValue);

                                if (initiator.hasAttackLink)
                                {
                                    AttackContext()
                                        .GetEntityWithId(initiator.attackLink.Id)
                                        ?.With(a =>
                                        {
                                            a.isBlocked = true;
                                        });
                                }

                                // Spawns PoisonAmplify, just as PoisonShield does.
                                CreateEffectEntity.AsEffect(
                                    EffectDescription.FromId(EffectTypeId.PoisonAmplify),
                                    self.Target,
                                    damage.Producer,
                                    asInitiator: true);
                            }

                            processed.Add(self.EffectId.AsProcessed(damage.effectLink.Id));
                        }

                        return processed;
                    }
                });

            // One-shot initiator that installs the RavenShieldStatus on its target, using this
            // imprint's numbers.
            repo.AddImprint(EffectTypeId.RavenShield,
                new EffectImprint
                {
                    Kind = EffectKind.ResistChange,
                    Category = EffectCategory.Positive,
                    Targeting = EffectTargeting.SetsExternally,
                    Element = Element.Meta,
                    EffectValue = 0.3f,
                    Duration = 30f,
                    PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                    Affect = (self, affections, initiator, initiatorAffections) =>
                    {
                        // ReapplyStatus is handed the status description, producer, target and
                        // this effect id. The chained Replace calls overwrite its value, duration
                        // and time left with 0.3 and 30, so the values set in the status's own
                        // imprint do not decide the outcome.
                        EffectBuilding.StatusBuilder.ReapplyStatus(EffectDescription.FromId(EffectTypeId.RavenShieldStatus), self.Producer, self.Target, self.EffectId)
                                        .ReplaceEffectValue(self.EffectValue)
                                        .ReplaceDuration(self.Duration)
                                        .ReplaceTimeLeft(self.Duration);

                        return self.EffectId.AsProcessed().AsList();
                    }
                });

            // Status imprint that turns its EffectValue into an elemental resist change on the
            // target.
            repo.AddImprint(EffectTypeId.RavenShieldStatus,
                new EffectImprint(EffectKind.ResistChange)
                {
                    Category = EffectCategory.Positive,
                    Targeting = EffectTargeting.SetsExternally,
                    Element = Element.Meta,
                    EffectValue = 0.3f,
                    FxPrefabPath = "Visuals/Fx/Barrier/Barrier_Shadow",
                    PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                    Affect = (self, affections, initiator, initiatorAffections) =>
                    {
                        // The category follows the sign of the value: 0.3 gives Positive and -0.2
                        // gives Negative. A value of exactly zero is also classed Negative.
                        CreateAffectionEntity.AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .ReplaceCategory(self.EffectValue > 0 ? EffectCategory.Positive : EffectCategory.Negative)
                            .AddStatChanged(StatsMain.ElementalResist, self.EffectValue);

                        return self.EffectId.AsProcessed().AsList();
                    }
                });

            // Immunity counterpart of RavenShield. It installs the SpellImmunityShieldStatus with
            // value 1 for 10 seconds.
            repo.AddImprint(EffectTypeId.SpellImmunityShield,
                new EffectImprint
                {
                    Kind = EffectKind.ResistChange,
                    Category = EffectCategory.Positive,
                    Targeting = EffectTargeting.SetsExternally,
                    Element = Element.Meta,
                    EffectValue = 1f,
                    Duration = 10f,
                    PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                    Affect = (self, affections, initiator, initiatorAffections) =>
                    {
                        // Same reapply-and-overwrite sequence as RavenShield, so the status takes
                        // value and timers from this imprint.
                        EffectBuilding.StatusBuilder.ReapplyStatus(
                                EffectDescription.FromId(EffectTypeId.SpellImmunityShieldStatus),
                                self.Producer, self.Target, self.EffectId)
                            .ReplaceEffectValue(self.EffectValue)
                            .ReplaceDuration(self.Duration)
                            .ReplaceTimeLeft(self.Duration);

                        return self.EffectId.AsProcessed().AsList();
                    }
                });

            // Status imprint with two separate effects, each producing its own affection entity.
            repo.AddImprint(EffectTypeId.SpellImmunityShieldStatus,
                new EffectImprint(EffectKind.ResistChange)
                {
                    Category = EffectCategory.Positive,
                    Targeting = EffectTargeting.SetsExternally,
                    Element = Element.Meta,
                    EffectValue = 1f,
                    FxPrefabPath = "Visuals/Fx/Barrier/Barrier_Emerald",
                    PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                    Affect = (self, affections, initiator, initiatorAffections) =>
                    {
                        // Resist change by EffectValue. Unlike RavenShieldStatus, the category is
                        // not recomputed from the sign.
                        CreateAffectionEntity.AsAffectionOf(self).AddProducer(self.Producer).AddTarget(self.Target).AddStatChanged(StatsMain.ElementalResist, self.EffectValue);
                        // A separate affection sets the effect-immune flag, keeping immunity apart
                        // from the resist stat change.
                        CreateAffectionEntity.AsAffectionOf(self).AddProducer(self.Producer).AddTarget(self.Target).With(x => x.isEffectImmune = true);
                        return self.EffectId.AsProcessed().AsList();
                    }
                });
        }
    }
}
