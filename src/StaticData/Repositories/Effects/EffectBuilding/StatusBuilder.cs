/*
 * Builds the effect imprints that put status effects on targets, and holds the helpers that apply,
 * reapply, amplify and cull those statuses. Each factory returns an EffectImprint with an
 * EffectDescription for the status, a prerequisite, and an Affect callback; when the imprint
 * fires, the callback calls back into ApplyStatus, ReapplyStatus or AmplifyStatus. Those helpers
 * look up an existing status on the target first and only create a new effect entity when none is
 * found. Damage-over-time values are clamped by the producer's ElementalDotFlatCap stat. A static
 * counter is shared by every caller and hands out fresh type ids for status appliers built at
 * runtime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data.Stats;
using Gameplay.EffectProcessing;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Mechanics;
using UnityEngine;
using static Assets.CodeBase.Common.Extensions.StaticCleaners;
using EffectKind = Assets.CodeBase.StaticData.EntityIds.EffectKind;
using EffectTypeId = Assets.CodeBase.StaticData.EntityIds.EffectTypeId;
using StatusEffects = Gameplay.EffectProcessing.StatusEffects;

namespace StaticData.Repositories.Effects.EffectBuilding
{
    public static class StatusBuilder
    {
        /// <summary>
        /// Prerequisite that is met only when the evaluating effect entity is itself flagged as the
        /// initiator, so the imprint reacts to its own activation and not to other effects.
        /// </summary>
        public static PrerequisitesSatisfiedFunc SelfIsInitiator =>
            (self, affections, initiator, initiatorAffections) =>
                self.isInitiator;

        /// <summary>
        /// Prerequisite that is met only when the triggering effect was produced by this effect's
        /// target and carries a FastStrike damage origin; initiators without any origin fail the
        /// check.
        /// </summary>
        private static PrerequisitesSatisfiedFunc InitiatorIsFastStrikeDamage =>
            (self, affections, initiator, initiatorAffections) =>
                initiator.Producer == self.Target
                && initiator.hasOrigin
                && initiator.Origin == DamageOrigin.FastStrike;

        /// <summary>
        /// Converts the status id into a fresh description and reuses the applier effect's producer
        /// as the producer and its id as the applier link.
        /// </summary>
        public static EffectEntity ApplyStatus(EffectTypeId statusId, IAffectable on, EffectEntity applierEffect) =>
            ApplyStatus(EffectDescription.FromId(statusId), applierEffect.Producer, on, applierEffect.EffectId);

        /// <summary>
        /// Returns a failed-apply entity rather than null when the target is the empty placeholder
        /// or is immune, so callers can chain calls such as ReplaceBuildup on the result without a
        /// null check.
        /// </summary>
        public static EffectEntity ApplyStatus(
            this EffectDescription description,
            IAffectable producer,
            IAffectable target,
            int applierEffectId = int.MinValue)
        {
            // The empty placeholder target is rejected before any immunity lookup, because that
            // lookup reads the target's State.
            if (target == EmptyTarget.Instance)
                return CreateEffectEntity.AsEffectApplyFailed(StatusFailedReason.Unknown, target);

            // Only statuses that are not positive stat changes are checked against immunity, so a
            // beneficial stat change still lands on an immune target.
            if (description.IsPositiveStatChange() == false
                && target.State.IsImmuneTo(description.Effect.EffectTypeId))
                return CreateEffectEntity.AsEffectApplyFailed(StatusFailedReason.Immunity, target);

            // The applier link and the applier's prototype are written only for positive ids; the
            // default int.MinValue means "no applier". If the applier entity is no longer found,
            // or has no prototype, the prototype falls back to EffectTypeId.None.
            var statusEffect = CreateEffectEntity.AsEffect(description, producer, target, description.Effect.Period == 0f)
                .Do(e => e.ReplaceEffectLink(applierEffectId), applierEffectId > 0)
                .Do(e => e.ReplaceApplierPrototypeId(
                        EffectContext().GetEntityWithEffectId(applierEffectId)?.Prototype
                        ?? EffectTypeId.None)
                    , applierEffectId > 0)
                .With(e => e.isAppliedEffect = true);

            // DoT statuses are capped by the producer's flat cap stat. With no such stat the
            // source stays at float.MaxValue, so nothing is clamped. For example, a value of 12
            // with a cap of 8 becomes 8.
            if (statusEffect.hasKind && statusEffect.Kind.IsDot())
            {
                float additionalCapSource = float.MaxValue;
                if (producer.MainStats.TryGetValue(StatsMain.ElementalDotFlatCap,
                        out StatValue additionalCapStat))
                    additionalCapSource = additionalCapStat.Effective;

                // A cap of zero or less is treated as "no cap", and the value is left as it is.
                if (additionalCapSource <= 0f)
                    return statusEffect;

                if (statusEffect.EffectValue > additionalCapSource)
                    statusEffect.ReplaceEffectValue(additionalCapSource);
            }

            return statusEffect;
        }

        /// <summary>
        /// Overload for raw params. Unlike the description overload, it skips the empty-target
        /// check, the applier link and the DoT cap, and only checks immunity.
        /// </summary>
        public static EffectEntity ApplyStatus(
            EffectParams effectParams,
            IAffectable producer,
            IAffectable target)
        {
            if (effectParams.IsPositiveStatChange() == false
                && target.State.IsImmuneTo(effectParams.EffectTypeId))
                return CreateEffectEntity.AsEffectApplyFailed(StatusFailedReason.Immunity, target);
            
            return CreateEffectEntity.AsEffect(effectParams, producer, target, effectParams.Period != 0);
        }

        /// <summary>
        /// The imprint adds buildup to a status on the initiator's target. If no status is present,
        /// it applies the status and seeds its buildup. If the status is already present, it adds
        /// EffectValue to its buildup. The status's maximum buildup, tick and full-buildup effects
        /// travel inside AppliedStatus.
        /// </summary>
        public static EffectImprint StatusBuildupGainer(
            EffectTypeId statusId,
            List<EffectParams> fullBuildupEffects,
            float buildupMax,
            float period = 3f,
            float initialBuildupOverride = -1f,
            float buildupIncrease = 1f,
            float buildupTick = 1f
        ) => new EffectImprint(EffectKind.StatusBuildupGain)
        {
            EffectValue = buildupIncrease,
            InitialBuildup = initialBuildupOverride,
            Targeting = EffectTargeting.SetsExternally,
            AppliedStatus = EffectDescription
                .FromId(statusId)
                .With(x => x.Buildup = new StatusEffects.BuildupDescription(
                    buildupMax,
                    buildupTick,
                    fullBuildupEffects))
                .With(x => x.Effect.Period = period),
            PrerequisitesSatisfied = SelfIsInitiator,
            Affect = (self, affections, initiator, initiatorAffections) =>
            {
                // The second argument is the excludePermanent flag, as ReapplyStatus names it, so
                // a permanent instance of the status also counts as present here.
                EffectEntity statusEffectEntity = initiator.Target.Status(statusId, false);
                if (statusEffectEntity == null)
                {
                    // The first application seeds the buildup with InitialBuildup when that
                    // component exists, and otherwise with EffectValue, which is the per-hit
                    // increase.
                    ApplyStatus(self.AppliedStatus, self.Producer, initiator.Target, self.EffectId)
                        .ReplaceBuildup(self.hasInitialBuildup ? self.InitialBuildup : self.EffectValue);
                }
                else
                    statusEffectEntity.ReplaceBuildup(statusEffectEntity.Buildup + self.EffectValue);

                // Every path reports only this imprint's own effect id as processed.
                return self.EffectId.AsProcessed().AsList();
            }
        };

        /// <summary>
        /// Same flow as StatusBuildupGainer, with a reversal description added. The period is
        /// written only when it is positive, so the default 0 keeps the period the status
        /// description already had.
        /// </summary>
        public static EffectImprint ReversalBuildupGainer(
            EffectTypeId statusId,
            List<EffectParams> fullBuildupEffects,
            List<EffectParams> reversalEffects,
            float buildupMax,
            float period = 0,
            float initialBuildupOverride = -1f,
            float buildupIncrease = 1f,
            float buildupTick = 1f
        ) => new EffectImprint(EffectKind.StatusBuildupGain)
        {
            EffectValue = buildupIncrease,
            InitialBuildup = initialBuildupOverride,
            Targeting = EffectTargeting.SetsExternally,
            AppliedStatus = EffectDescription
                .FromId(statusId)
                .With(x => x.Buildup =
                    new StatusEffects.BuildupDescription(buildupMax, buildupTick, fullBuildupEffects))
                .With(x => x.Reversal = new StatusEffects.ReversalDescription(reversalEffects))
                .With(x => x.Effect.Period = period, period > 0f),
            PrerequisitesSatisfied = SelfIsInitiator,
            Affect = (self, affections, initiator, initiatorAffections) =>
            {
                // Looks up an existing instance of the status on the initiator's target, permanent
                // ones included.
                EffectEntity statusEffectEntity = initiator.Target.Status(statusId, false);
                // On first application, the imprint's icon path is copied onto the new status when
                // the imprint has one.
                if (statusEffectEntity == null)
                    ApplyStatus(self.AppliedStatus, self.Producer, initiator.Target, self.EffectId)
                        .ReplaceBuildup(self.hasInitialBuildup ? self.InitialBuildup : self.EffectValue)
                        .With(x => x.ReplaceIconPath(self.IconPath), self.hasIconPath);
                else
                    statusEffectEntity.ReplaceBuildup(statusEffectEntity.Buildup + self.EffectValue);

                return self.EffectId.AsProcessed().AsList();
            }
        };

        /// <summary>
        /// Unlike the two gainers, this imprint only creates the status. An existing instance is
        /// left untouched, with no buildup added.
        /// </summary>
        public static EffectImprint ReversalBuildupStatus(
            EffectTypeId statusId,
            List<EffectParams> fullBuildupEffects,
            List<EffectParams> reversalEffects,
            float buildupMax,
            float period = 1,
            float buildupTick = -1
        ) => new EffectImprint(EffectKind.StatusBuildupGain)
        {
            EffectValue = 1f,
            Targeting = EffectTargeting.SetsExternally,
            AppliedStatus = EffectDescription
                .FromId(statusId)
                .With(x => x.Buildup =
                    new StatusEffects.BuildupDescription(buildupMax, buildupTick, fullBuildupEffects))
                .With(x => x.Reversal = new StatusEffects.ReversalDescription(reversalEffects))
                .With(x => x.Effect.Period = period, period > 0f),
            PrerequisitesSatisfied = SelfIsInitiator,
            Affect = (self, affections, initiator, initiatorAffections) =>
            {
                // Looks up the status on the initiator's target, permanent instances included.
                EffectEntity statusEffectEntity = initiator.Target.Status(statusId, false);
                // Seeds the buildup with InitialBuildup only when it exists and is above zero.
                // Otherwise it uses EffectValue, which this imprint sets to 1.
                if (statusEffectEntity == null)
                    ApplyStatus(self.AppliedStatus, self.Producer, initiator.Target, self.EffectId)
                        .ReplaceBuildup(self.hasInitialBuildup && self.InitialBuildup > 0f
                            ? self.InitialBuildup
                            : self.EffectValue);

                return self.EffectId.AsProcessed().AsList();
            }
        };

        /// <summary>
        /// Returns a snapshot array of every entity currently in the game context's Affectable
        /// group.
        /// </summary>
        public static IEnumerable<GameEntity> Affectables() => Contexts.sharedInstance.game.GetGroup(GameMatcher.Affectable).GetEntities();

        /// <summary>
        /// Shorthand that uses a 5 second duration and a 1 second period.
        /// </summary>
        public static EffectImprint StatusAmplifyOnHit(EffectKind kind, EffectTypeId statusId, Element element) =>
            StatusAmplifyOnHit(kind, statusId, 5f, 1f, element);

        /// <summary>
        /// On-hit amplifier. It fires on the target's own FastStrike damage, extends or strengthens
        /// the status on the struck target, then shortens that target's DoTs of other kinds. The
        /// value written here is the raw amplification, with no spell-power scaling.
        /// </summary>
        public static EffectImprint StatusAmplifyOnHit(
            EffectKind kind,
            EffectTypeId statusId,
            float duration,
            float period,
            Element element,
            float valueAmplification = 1,
            float durationAmplification = 1.5f,
            float durationCap = 8f
        ) => new EffectImprint(kind)
        {
            Element = element,
            Targeting = EffectTargeting.SetsExternally,
            EffectValue = valueAmplification,
            ValueAmplification = valueAmplification,
            AppliedStatus = EffectDescription.FromId(statusId)
                .With(x => x.Effect.Value = valueAmplification)
                .With(x => x.Effect.ValueAmplification = valueAmplification)
                .With(x => x.Effect.Duration = duration)
                .With(x => x.Effect.Period = period),
            PrerequisitesSatisfied = InitiatorIsFastStrikeDamage,
            Affect = (self, affections, initiator, initiatorAffections) =>
            {
                // A parried attack still marks this effect as processed, but applies nothing.
                if (InitiatorAttackIsParried(initiator))
                    return self.EffectId.AsProcessed().AsList();

                // The status goes onto the target of the triggering hit, not onto this imprint's
                // own target.
                AmplifyStatus(self.AppliedStatus, durationAmplification, durationCap,
                    self.Producer, initiator.Target, self.EffectId);

                // Runs after the amplification, so the status just applied or extended is already
                // on the target when other DoT kinds are halved.
                CullOtherDots(initiator.Target, statusId);

                return self.EffectId.AsProcessed().AsList();
            }
        };
        
        /// <summary>
        /// Self-triggered amplifier. On each activation it rewrites the shared AppliedStatus with
        /// spell-power-scaled values, then amplifies the status on its own target.
        /// </summary>
        public static EffectImprint StatusAmplify(
            EffectKind kind,
            EffectTypeId statusId,
            float duration = 5f,
            float period = 1f,
            float valueAmplification = 1,
            float durationAmplification = 1.5f,
            float durationCap = 8f
        ) => new EffectImprint(kind)
        {
            Targeting = EffectTargeting.SetsExternally,
            EffectValue = valueAmplification,
            ValueAmplification = valueAmplification,
            Duration = duration,
            AppliedStatus = EffectDescription.FromId(statusId)
                .With(x => x.Effect.Value = valueAmplification)
                .With(x => x.Effect.ValueAmplification = valueAmplification)
                .With(x => x.Effect.Duration = duration)
                .With(x => x.Effect.Period = period),
            PrerequisitesSatisfied = SelfIsInitiator,
            Affect = (self, affections, initiator, initiatorAffections) =>
            {
                // These writes change the description owned by this imprint instance. They persist
                // between activations, and AmplifyStatus reads them both for a new application and
                // for the per-hit ValueAmplification increment.
                self.AppliedStatus.Effect.Value = self.EffectValue.ScaledBySpellPower(self);
                self.AppliedStatus.Effect.Duration = self.Duration;
                if (self.hasValueAmplification)
                    self.AppliedStatus.Effect.ValueAmplification = self.ValueAmplification
                        .ScaledBySpellPower(self);
                
                AmplifyStatus(self.AppliedStatus, durationAmplification, durationCap,
                    self.Producer, self.Target, self.EffectId);

                // The cull runs against the initiator's target, while the amplification above ran
                // against self.Target.
                CullOtherDots(initiator.Target, statusId);

                return self.EffectId.AsProcessed().AsList();
            }
        };
        
        /// <summary>
        /// Same as StatusAmplify, but the status is only touched when this effect's target is the
        /// player, and there is no DoT cull.
        /// </summary>
        public static EffectImprint StatusAmplifyPlayerOnly(
            EffectKind kind,
            EffectTypeId statusId,
            float duration = 5f,
            float period = 1f,
            float valueAmplification = 1,
            float durationAmplification = 1.5f,
            float durationCap = 8f
        ) => new EffectImprint(kind)
        {
            Targeting = EffectTargeting.SetsExternally,
            EffectValue = valueAmplification,
            ValueAmplification = valueAmplification,
            Duration = duration,
            AppliedStatus = EffectDescription.FromId(statusId)
                .With(x => x.Effect.Value = valueAmplification)
                .With(x => x.Effect.ValueAmplification = valueAmplification)
                .With(x => x.Effect.Duration = duration)
                .With(x => x.Effect.Period = period),
            PrerequisitesSatisfied = SelfIsInitiator,
            Affect = (self, affections, initiator, initiatorAffections) =>
            {
                // For any other target the effect still reports itself processed, but does
                // nothing.
                if (self.Target == Player.Get)
                {
                    self.AppliedStatus.Effect.Value = self.EffectValue.ScaledBySpellPower(self);
                    self.AppliedStatus.Effect.Duration = self.Duration;
                    if (self.hasValueAmplification)
                        self.AppliedStatus.Effect.ValueAmplification = self.ValueAmplification
                            .ScaledBySpellPower(self);
                
                    AmplifyStatus(self.AppliedStatus, durationAmplification, durationCap,
                        self.Producer, self.Target, self.EffectId);
                }
                
                return self.EffectId.AsProcessed().AsList();
            }
        };

        /// <summary>
        /// On-hit version of StatusReapply. It fires on the target's FastStrike damage, skips
        /// parried attacks, refreshes the status, and then halves other DoT kinds on the struck
        /// target.
        /// </summary>
        public static EffectImprint StatusReapplyOnHit(
            EffectKind kind,
            EffectTypeId statusId,
            Element element,
            float duration,
            float effectValue = 0f,
            float period = 0f
        ) => new EffectImprint(kind)
        {
            Element = element,
            Targeting = EffectTargeting.SetsExternally,
            AppliedStatus = EffectDescription.FromId(statusId)
                .With(x => x.Effect.Value = effectValue)
                .With(x => x.Effect.Duration = duration)
                .With(x => x.Effect.Period = period),
            PrerequisitesSatisfied = InitiatorIsFastStrikeDamage,
            Affect = (self, affections, initiator, initiatorAffections) =>
            {
                // A parried hit is consumed without refreshing the status.
                if (InitiatorAttackIsParried(initiator))
                    return self.EffectId.AsProcessed().AsList();


                ReapplyStatus(self.AppliedStatus, self.Producer, initiator.Target, self.EffectId);

                CullOtherDots(initiator.Target, statusId);

                return self.EffectId.AsProcessed().AsList();
            }
        };

        /// <summary>
        /// Self-triggered refresh with no parry check or DoT cull.
        /// </summary>
        public static EffectImprint StatusReapply(
            EffectKind kind,
            EffectTypeId statusId,
            float duration,
            float effectValue = 0f,
            float period = 0f
        ) => new EffectImprint(kind)
        {
            Targeting = EffectTargeting.SetsExternally,
            AppliedStatus = EffectDescription.FromId(statusId)
                .With(x => x.Effect.Value = effectValue)
                .With(x => x.Effect.Duration = duration)
                .With(x => x.Effect.Period = period),
            PrerequisitesSatisfied = SelfIsInitiator,
            Affect = (self, affections, initiator, initiatorAffections) =>
            {
                // The status is refreshed on the initiator's target.
                ReapplyStatus(self.AppliedStatus, self.Producer, initiator.Target, self.EffectId);

                return self.EffectId.AsProcessed().AsList();
            }
        };

        /// <summary>
        /// Returns the existing status or the newly applied one. An existing status without a
        /// Duration component is returned unchanged. By default, permanent instances are ignored,
        /// so a permanent copy does not block a new timed one.
        /// </summary>
        public static EffectEntity ReapplyStatus(this EffectDescription appliedStatus, IAffectable producer, IAffectable target, int applierEffectId = int.MinValue, bool excludePermanent = true)
        {
            // Reapply status, or restore its timer to its starting duration.
            EffectEntity appliedStatusEffect = target.Status(appliedStatus.Effect.EffectTypeId, excludePermanent);
            // A new application goes through ApplyStatus, which keeps its immunity check and DoT
            // cap.
            if (appliedStatusEffect == null)
                appliedStatusEffect = ApplyStatus(appliedStatus, producer, target, applierEffectId);

            else if(appliedStatusEffect.hasDuration)
                appliedStatusEffect.ReplaceTimeLeft(appliedStatusEffect.Duration);

            return appliedStatusEffect;
        }

        /// <summary>
        /// A missing status is simply applied. An existing one has its timer and duration extended
        /// and its value raised by ValueAmplification, clamped by the producer's flat cap. The cap
        /// here applies whatever the status kind is.
        /// </summary>
        public static void AmplifyStatus(EffectDescription appliedStatus, float durationAmplification, float durationCap, IAffectable producer,
            IAffectable target, int applierEffectId = int.MinValue)
        {
            EffectEntity appliedStatusEffect = target.Status(appliedStatus.Effect.EffectTypeId);
            if (appliedStatusEffect == null)
            {
                ApplyStatus(appliedStatus, producer, target, applierEffectId);
                return;
            }
            
            // The cap is checked before adding, so TimeLeft can overshoot it by up to one step.
            // For example, 7 s with a step of 1.5 and a cap of 8 becomes 8.5, and the next hit
            // adds nothing because 8.5 is above 8.
            if (appliedStatusEffect.TimeLeft <= durationCap)
            {
                appliedStatusEffect.ReplaceTimeLeft(appliedStatusEffect.TimeLeft + durationAmplification);
                appliedStatusEffect.ReplaceDuration(appliedStatusEffect.Duration + durationAmplification);
            }

            float additionalCapSource = float.MaxValue;
            if (producer.MainStats.TryGetValue(StatsMain.ElementalDotFlatCap,
                    out StatValue additionalCapStat))
                additionalCapSource = additionalCapStat.Effective;

            // Unlike ApplyStatus, a cap of zero or less here skips the value increase entirely,
            // rather than leaving the value unclamped.
            if (additionalCapSource <= 0f)
                return;
            
            // For example, a value of 4 with an amplification of 1 and a cap of 4.5 becomes 4.5.
            // With no cap stat, the value becomes 5.
            float newEffectValue = Mathf.Min(
                appliedStatusEffect.EffectValue + appliedStatus.Effect.ValueAmplification,
                additionalCapSource);
            
            appliedStatusEffect.ReplaceEffectValue(newEffectValue);
        }

        /// <summary>
        /// Halves the remaining time of the consumed status, permanent instances included, and
        /// flags it unapplied once 1 s or less remains. For example, 3 s becomes 1.5 s and is kept,
        /// while 1.6 s becomes 0.8 s and is flagged.
        /// </summary>
        private static void CullConsumedStatus(IAffectable target, EffectTypeId consumedStatusId)
        {
            var consumedStatus = target.Status(consumedStatusId, false);
            if (consumedStatus != null)
            {
                consumedStatus.ReplaceTimeLeft(consumedStatus.TimeLeft / 2f);
                if (consumedStatus.TimeLeft <= 1f)
                    consumedStatus.isUnapplied = true;
            }
        }

        /// <summary>
        /// Resolves the initiator's attack link in the attack context. A missing link or a missing
        /// attack entity counts as not parried.
        /// </summary>
        private static bool InitiatorAttackIsParried(EffectEntity initiator)
        {
            if (initiator.hasAttackLink)
                return AttackContext().GetEntityWithId(initiator.attackLink.Id)?.isParried ?? false;

            return false;
        }

        /// <summary>
        /// Only a status whose imprint is registered and whose kind is a DoT triggers the cull.
        /// Each DoT of a different kind on the target loses half its remaining time and is flagged
        /// unapplied at 1 s or less. DoTs of the same kind, including the one just applied, are
        /// left alone.
        /// </summary>
        private static void CullOtherDots(IAffectable target, EffectTypeId newStatusId)
        {
            if (!Repo.Effects.TryGetImprintFor(newStatusId, out EffectImprint settingImprint))
                return;

            if (!settingImprint.Kind.IsDot())
                return;

            foreach (EffectEntity status in target.AllStatuses())
            {
                if (status.IsDot() && status.Kind != settingImprint.Kind)
                {
                    status.ReplaceTimeLeft(status.TimeLeft / 2f);
                    if (status.TimeLeft <= 1f)
                        status.isUnapplied = true;
                }
            }
        }

        /// <summary>
        /// The imprint applies nothing and only marks itself processed when it is the initiator.
        /// </summary>
        public static EffectImprint EmptyBuildupStatus() => new EffectImprint(EffectKind.StatusBuildup)
        {
            Targeting = EffectTargeting.SetsExternally,
            PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                self.isInitiator,
            Affect = (self, affections, initiator, initiatorAffections) =>
            {
                return self.EffectId.AsProcessed().AsList();
            }
        };

        /// <summary>
        /// Dynamic ids start after the last value returned by Enum.GetValues, which sorts by the
        /// unsigned value. Because of the pre-increment, if that last value is 100, the field
        /// starts at 101 and the first id handed out is 102.
        /// </summary>
        private static int _nextDynamicEffectTypeId =
            ((EffectTypeId[])Enum
                .GetValues(typeof(EffectTypeId)))
            .Cast<int>()
            .Last()
            + 1;

        /// <summary>
        /// Each call permanently consumes an id from the shared counter. Ids are never reused for
        /// the life of the process.
        /// </summary>
        public static int NextDynamicEffectTypeId() => ++_nextDynamicEffectTypeId;

        /// <summary>
        /// Every call produces an imprint with a new, unique type id, even when the arguments
        /// repeat.
        /// </summary>
        public static EffectImprint MakeStatusApplierImprint(
            EffectTypeId statusId,
            EffectTargeting targeting,
            float duration,
            float period = 0f)
        {
            return new EffectImprint
            {
                TypeId = (EffectTypeId)NextDynamicEffectTypeId(),
                Kind = EffectKind.ApplyEffect,
                Targeting = targeting,
                AppliedStatus = EffectDescription.FromId(statusId)
                    .With(x => x.Effect.Duration = duration)
                    .With(x => x.Effect.Period = period),
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                    self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The status goes onto the imprint's own target, chosen by the given
                    // targeting, with this effect recorded as the applier.
                    ApplyStatus(self.AppliedStatus, self.Producer, self.Target, self.EffectId);
                    return self.EffectId.AsProcessed().AsList();
                }
            };
        }
    }
}
