/*
 * Registers the wind wall effect imprints into an EffectRepository: a stun buildup status and its
 * gainer, two stun effects, a suppression effect and a freeze buildup chain. WindWallSuppression
 * starts the stun side. When it affects a target, it creates the stamina stun and the stun buildup
 * gainer on the same producer and target, and passes its own EffectValue down to both. The gainers
 * hand off to WindWallFullBuildupStun or WindWallFullBuildupFreeze by id once buildup is full.
 * Each Affect returns its own effect id marked as processed, whichever branch ran.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.StaticData;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.StaticData.Repositories.Effects.StatusBuildup;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;

namespace CodeBase.StaticData.Repositories.Effects
{
    public class MasterOfTheMill
    {
        /// <summary>
        /// WindWallSuppression captures repo in its closure and looks up two imprints from it each
        /// time it fires, so both imprints must be registered here as well.
        /// </summary>
        public static void AddTo(EffectRepository repo)
        {
            // This buildup status has no behaviour of its own; the gainer below adds buildup to
            // it, and only its category and element are set here.
            repo.AddImprint(EffectTypeId.WindWallStatusBuildup,
                StatusBuilder.EmptyBuildupStatus().With(x => x.Category = EffectCategory.Negative)
                    .With(x => x.Element = Element.Meta));

            // Gainer for the status above; full buildup fires WindWallFullBuildupStun. Its
            // EffectValue of 2 is only a default, because WindWallSuppression replaces it with its
            // own value when it creates the gainer.
            repo.AddImprint(EffectTypeId.WindWallStatusBuildupGainer, StatusBuilder
                .StatusBuildupGainer(EffectTypeId.WindWallStatusBuildup,
                    EffectParams.FromIdAsList(EffectTypeId.WindWallFullBuildupStun), 100, 1, -1, 1f, 1f)
                .With(x => x.Category = EffectCategory.Negative).With(x => x.Element = Element.Meta)
                .With(x => x.EffectValue = 2));

            repo.AddImprint(EffectTypeId.WindWallZeroStaminaStun, new EffectImprint(EffectKind.Stun)
            {
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 1,
                Category = EffectCategory.Negative,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                {
                    // Affect runs only for an effect flagged as initiator, and every imprint in
                    // this file uses the same gate.
                    return self.isInitiator;
                },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Fires only on the player, only at stamina 5 or below, and only when the
                    // player is not already stunned. For example, stamina 5 gives a stun, while
                    // stamina 6 does nothing but still marks the effect processed.
                    if (self.Target == Player.Get && self.Target.Stamina <= 5 &&
                        !self.Target.State.IsStunned)
                    {
                        // The stun length comes from EffectValue. That is 1 by default, but
                        // WindWallSuppression overwrites it, so a suppression with value 3 gives a
                        // stun with 3 time left and a duration of 3.
                        StatusBuilder.ApplyStatus(EffectTypeId.Stun, self.Target, self)
                            .AddTimeLeft(self.EffectValue)
                            .AddDuration(self.EffectValue);

                        // Records a fixed 100-damage affection from the producer, using the
                        // effect's element if it has one and Meta otherwise.
                        self.AsAffectionOf()
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(100)
                            .ReplaceElement(self.hasElement ? self.Element : Element.Meta)
                            .isEffectDamage = true;
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            repo.AddImprint(EffectTypeId.WindWallFullBuildupStun, new EffectImprint(EffectKind.Stun)
            {
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 1,
                Category = EffectCategory.Negative,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                {
                    return self.isInitiator;
                },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Unlike the stamina stun, any player who is not stunned qualifies, and the
                    // stun length is a fixed 5 rather than EffectValue.
                    if (self.Target == Player.Get &&
                        !self.Target.State.IsStunned)
                    {
                        StatusBuilder.ApplyStatus(EffectTypeId.Stun, self.Target, self)
                            .AddTimeLeft(5)
                            .AddDuration(5);

                        self.AsAffectionOf()
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(100)
                            .ReplaceElement(self.hasElement ? self.Element : Element.Meta)
                            .isEffectDamage = true;
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            repo.AddImprint(EffectTypeId.WindWallSuppression, new EffectImprint(EffectKind.WindWall)
            {
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 1,
                Category = EffectCategory.Negative,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                {
                    return self.isInitiator;
                },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Creates the stun buildup gainer and the stamina stun against this effect's
                    // producer and target. Both take this effect's EffectValue, which replaces the
                    // gainer's default of 2 and the stun's default of 1. For example, a
                    // suppression with value 1 makes the gainer use 1.
                    repo.ImprintFor(EffectTypeId.WindWallStatusBuildupGainer)
                        .AsEffect(self.Producer, self.Target)
                        .ReplaceEffectValue(self.EffectValue);

                    repo.ImprintFor(EffectTypeId.WindWallZeroStaminaStun)
                        .AsEffect(self.Producer, self.Target)
                        .ReplaceEffectValue(self.EffectValue);


                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Its buildup target is the shared FreezeBuildupStatus rather than a dedicated status
            // imprint, unlike the stun chain above; full buildup fires WindWallFullBuildupFreeze.
            repo.AddImprint(EffectTypeId.WindWallFreezeBuildupGainer, StatusBuilder
                    .StatusBuildupGainer(EffectTypeId.FreezeBuildupStatus,
                        EffectParams.FromIdAsList(EffectTypeId.WindWallFullBuildupFreeze),
                        100, 1, -1, 1f, 1f)
                    .With(x => x.Category = EffectCategory.Negative)
                    .With(x => x.Element = Element.Ice)
                    .With(x => x.EffectValue = 2));

            repo.AddImprint(EffectTypeId.WindWallFullBuildupFreeze, new EffectImprint(EffectKind.Freeze)
            {
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 1,
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                {
                    return self.isInitiator;
                },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Same gate as the full buildup stun: it applies only to the player and only
                    // while the player is not stunned. The freeze lasts a fixed 5.
                    if (self.Target == Player.Get &&
                        !self.Target.State.IsStunned)
                    {
                        StatusBuilder.ApplyStatus(EffectTypeId.Freeze, self.Target, self)
                            .AddTimeLeft(5)
                            .AddDuration(5);

                        // When the effect has no element, this falls back to Ice rather than Meta.
                        self.AsAffectionOf()
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(100)
                            .ReplaceElement(self.hasElement ? self.Element : Element.Ice)
                            .isEffectDamage = true;
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }
    }
}
