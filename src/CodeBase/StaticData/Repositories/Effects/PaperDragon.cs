/*
 * Registers the paper dragon's damage effects and two statuses that lower stats. DragonBeamEffect
 * branches on the target. On a dragon eye it deals Cosmos damage and, while the eye's Absorb and
 * ResistCosmos stats pass their thresholds, applies permanent hidden statuses that lower them. On
 * any other target it deals Fire damage, or boosted Cosmos damage on a wound. DragonSawDamage
 * instead scales its damage by the kind of target. IsDragonWound identifies wounds by the Unity
 * tag on the target's appearance transform.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;

namespace CodeBase.StaticData.Repositories.Effects
{
    public class PaperDragon
    {
        public static void AddTo(EffectRepository repo)
        {
            repo.AddImprint(EffectTypeId.DragonBeamEffect, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Cosmos,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                {
                    return self.isInitiator;
                },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The eye is detected through the attached entity. If that entity is null, the
                    // comparison is not true and the hit goes to the non-eye branch.
                    if (self.Target.AttachedEntity()?.isPaperDragonEye == true)
                    {
                        // source stat
                        if (self.Target.MainStats[StatsMain.Absorb].Effective >=
                            0f)
                        {
                            // The -0.1 replaces the imprint's default of 0.1, so
                            // ChangeDragonEyeAbsorption records a stat change of -0.1 on Absorb.
                            StatusBuilder.ApplyStatus(EffectDescription.FromId(
                                        EffectTypeId.ChangeDragonEyeAbsorption), self.Producer, self.Target,
                                    self.EffectId)
                                .With(x => x.isPermanent = true)
                                .With(x => x.isIconHidden = true)
                                .ReplaceEffectValue(-0.1f);
                        }

                        // target stat 
                        if (self.Target.MainStats[StatsMain.ResistCosmos].Effective > 0.5f)
                        {
                            StatusBuilder.ApplyStatus(
                                    EffectDescription.FromId(EffectTypeId.ChangeDragonEyeResist), self.Producer,
                                    self.Target, self.EffectId)
                                .With(x => x.isPermanent = true)
                                .With(x => x.isIconHidden = true)
                                .ReplaceEffectValue(-0.1f);
                        }


                        // Eye hits deal EffectValue unscaled and always as Cosmos, whatever
                        // element the effect carries.
                        self.AsAffectionOf()
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(self.EffectValue)
                            .ReplaceElement(Element.Cosmos)
                            .isEffectDamage = true;
                    }
                    else
                    {
                        var dmg = self.EffectValue;
                        var element = Element.Fire;
                        // A wound takes 30% more damage and switches to Cosmos. For example,
                        // EffectValue 10 becomes 13 Cosmos on a wound, while any other non-eye
                        // target takes 10 Fire.
                        if (IsDragonWound(self.Target))
                        {
                            dmg = self.EffectValue * 1.3f;
                            element = Element.Cosmos;
                        }

                        self.AsAffectionOf()
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(dmg)
                            .ReplaceElement(element)
                            .isEffectDamage = true;
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            repo.AddImprint(EffectTypeId.ChangeDragonEyeAbsorption, new EffectImprint(EffectKind.FixedStatChange)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Meta,
                EffectValue = 0.1f,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                {
                    return self.isInitiator;
                },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Writes the stat change as an affection. Its sign comes from EffectValue,
                    // which the beam sets to -0.1, so the stat goes down.
                    self.AsAffectionOf()
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddStatChanged(StatsMain.Absorb, self.EffectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            repo.AddImprint(EffectTypeId.ChangeDragonEyeResist, new EffectImprint(EffectKind.FixedStatChange)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Meta,
                EffectValue = 0.1f,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                {
                    return self.isInitiator;
                },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Mirrors the absorption change but targets ResistCosmos, with its value again
                    // supplied by the beam.
                    self.AsAffectionOf()
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddStatChanged(StatsMain.ResistCosmos, self.EffectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            repo.AddImprint(EffectTypeId.DragonSawDamage, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Physical,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                {
                    return self.isInitiator;
                },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    float dmg;
                    // target is player or if target has isPaperDragonEye
                    if (self.Target == Player.Get || self.Target.AttachedEntity()?.isPaperDragonEye == true)
                    {
                        dmg = self.EffectValue;
                    }
                    else if (IsDragonWound(self.Target)) //dmg x2
                    {
                        dmg = self.EffectValue * 2;
                    }
                    else //dmg x0.5
                    {
                        dmg = self.EffectValue * 0.5f;
                    }

                    // With EffectValue 10, the player or an eye takes 10, a wound takes 20 and any
                    // other target takes 5. The element falls back to Physical when the effect has
                    // none.
                    self.AsAffectionOf()
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddDamageDealt(dmg)
                        .ReplaceElement(self.hasElement ? self.Element : Element.Physical)
                        .isEffectDamage = true;

                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }

        /// <summary>
        /// Wound state is read from the Unity tag on the target's appearance transform, not from
        /// any stat or status, so the target must have an Appearance.
        /// </summary>
        private static bool IsDragonWound(IAffectable target)
        {
            return target.Appearance.transform.CompareTag("PaperDragonWound");
        }
    }
}
