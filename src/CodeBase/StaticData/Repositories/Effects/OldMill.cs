/*
 * Registers three library ritual marker statuses and three area effects that grant them. Each
 * marker status is built by EmptySpecialStatus, whose Affect only marks itself processed. The
 * status therefore matters only through its presence on a target. Each ritual effect gives a
 * target its matching status as a permanent status, unless the target already holds it. The three
 * pairs differ only in status id and smoke FX prefab.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;

namespace CodeBase.StaticData.Repositories.Effects
{
    public class OldMill
    {
        public static void AddTo(EffectRepository repo)
        {
            // Positive Blood marker; it has no behaviour beyond being present on a target.
            repo.AddImprint(EffectTypeId.LibraryRitualRavenStatus,
                EmptySpecialStatus()
                    .With(x => x.Category = EffectCategory.Positive)
                    .With(x => x.Element = Element.Blood));

            repo.AddImprint(EffectTypeId.LibraryRitualUntransformedStatus,
                EmptySpecialStatus()
                    .With(x => x.Category = EffectCategory.Positive)
                    .With(x => x.Element = Element.Blood));

            repo.AddImprint(EffectTypeId.LibraryRitualHeroStatus,
                EmptySpecialStatus()
                    .With(x => x.Category = EffectCategory.Positive)
                    .With(x => x.Element = Element.Blood));

            // Aoe and FxPrefabPath are data for the wider effect pipeline. Affect itself reads
            // only Producer, Target and EffectId.
            repo.AddImprint(EffectTypeId.LibraryRitualRavenEffect, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                Aoe = 10f,
                FxPrefabPath = "Visuals/Fx/poison_cloud/smoke_purple_small",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                {
                    return self.isInitiator;
                },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The HasStatus check prevents duplicates. A target that already holds the
                    // raven status is left as it is, and the effect is still marked processed. A
                    // new status is flagged permanent rather than given a time limit here.
                    if (self.Target.HasStatus(EffectTypeId.LibraryRitualRavenStatus) == false)
                        StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.LibraryRitualRavenStatus),
                                self.Producer, self.Target, self.EffectId)
                            .With(x => x.isPermanent = true);

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            repo.AddImprint(EffectTypeId.LibraryRitualUntransformedEffect, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                Aoe = 10f,
                FxPrefabPath = "Visuals/Fx/poison_cloud/smoke_yellow_small",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                {
                    return self.isInitiator;
                },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Same pattern as the raven effect, but for the untransformed status and
                    // yellow smoke.
                    if (self.Target.HasStatus(EffectTypeId.LibraryRitualUntransformedStatus) == false)
                        StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.LibraryRitualUntransformedStatus),
                                self.Producer, self.Target, self.EffectId)
                            .With(x => x.isPermanent = true);


                    return self.EffectId.AsProcessed().AsList();
                }
            });
            repo.AddImprint(EffectTypeId.LibraryRitualHeroEffect, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                Aoe = 10f,
                FxPrefabPath = "Visuals/Fx/poison_cloud/smoke_red_small",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                {
                    return self.isInitiator;
                },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Same pattern again, for the hero status with red smoke.
                    if (self.Target.HasStatus(EffectTypeId.LibraryRitualHeroStatus) == false)
                        StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.LibraryRitualHeroStatus),
                                self.Producer, self.Target, self.EffectId)
                            .With(x => x.isPermanent = true);


                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }

        /// <summary>
        /// Template for a status that does nothing: QuestEffect kind with external targeting, gated
        /// on initiator, and an Affect that only marks the effect processed. Callers set Category
        /// and Element through With.
        /// </summary>
        public static EffectImprint EmptySpecialStatus()
        {
            return new EffectImprint(EffectKind.QuestEffect)
            {
                Targeting = EffectTargeting.SetsExternally,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                {
                    return self.isInitiator;
                },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    return self.EffectId.AsProcessed().AsList();
                }
            };
        }
    }
}
