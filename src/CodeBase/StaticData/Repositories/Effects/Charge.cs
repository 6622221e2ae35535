/*
 * Registers the charge mechanic's effect imprints in an effect repository: two buildup statuses,
 * reversal gainers that fill them, drop effects that discharge them, an area explosion, and a
 * trigger that adds charge when damage lands. ChargeGainOnReceivingDamage spawns a ChargeReversal
 * effect. Each gainer gets a buildup status id, a Shock list and a drop-effect list from
 * ReversalBuildupGainer. Each drop reads its buildup from the producer, consumes it and spawns
 * ChargeDropExplosion. The plain chain uses ChargeBuildup with ChargeDrop, and the fire chain uses
 * ChargeFireBuildup with ChargeDropFire, ChargeDropFire2 or ChargeDropFire3. Because drops look
 * their status up by id, a gainer's buildup id and drop id must come from the same chain.
 */
using Zenject;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Entitas;
using System.Linq;
using UnityEngine;
using StaticData.Repositories.Effects.EffectBuilding;
using Assets.CodeBase.StaticData;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.Entitas;
using Assets.CodeBase.Common.Extensions;

namespace CodeBase.StaticData.Repositories.Effects {
    public class Charge
    {
        /// <summary>
        /// Adds every imprint in this chain to the given repository and keeps no state of its own.
        /// </summary>
        public static void AddTo(Assets.CodeBase.StaticData.Repositories.EffectRepository repo) {
            // Buildup status for the plain chain, filled by ChargeReversal and read by ChargeDrop.
            // It matches ChargeFireBuildup field for field but has its own id, so ChargeDrop and
            // the fire drops read different statuses.
            repo.AddImprint(EffectTypeId.ChargeBuildup,
                StatusBuilder.EmptyBuildupStatus().With(x => x.Kind = EffectKind.ReversalCharge)
                .With(x => x.FxPrefabPath = "Visuals/Fx/Radiance/Radiance_Dot/ElectricFx")
                .With(x => x.Category = EffectCategory.Negative)
                .With(x => x.Element = global::Mechanics.Element.Fire)
            );
            // Buildup status for the fire chain. The three ChargeDropFire effects look this one up
            // instead of ChargeBuildup.
            repo.AddImprint(EffectTypeId.ChargeFireBuildup,
                StatusBuilder.EmptyBuildupStatus().With(x => x.Kind = EffectKind.ReversalCharge)
                .With(x => x.FxPrefabPath = "Visuals/Fx/Radiance/Radiance_Dot/ElectricFx")
                .With(x => x.Category = EffectCategory.Negative)
                .With(x => x.Element = global::Mechanics.Element.Fire)
            );
            // Plain-chain gainer that pairs ChargeBuildup with ChargeDrop, and it is what
            // ChargeGainOnReceivingDamage spawns. It is the only entry here that sets
            // Reversal.StatusStays on its applied status.
            repo.AddImprint(EffectTypeId.ChargeReversal,
                StatusBuilder.ReversalBuildupGainer(EffectTypeId.ChargeBuildup, EffectParams.FromIdAsList(EffectTypeId.Shock),
                    EffectParams.FromIdAsList(EffectTypeId.ChargeDrop), 100f, 1f, -1f, 1f, 2f)
                .With(x => x.AppliedStatus.Reversal.StatusStays = true)
                .With(x => x.Category = EffectCategory.Negative)
                .With(x => x.Kind = EffectKind.ReversalCharge)
                .With(x => x.Element = global::Mechanics.Element.Fire)
            );
            // Fire-chain gainer that pairs ChargeFireBuildup with ChargeDropFire. Next to
            // ChargeReversal, its second and last numeric arguments differ (0.5 and -2 against 1
            // and 2), and it leaves StatusStays unset.
            repo.AddImprint(EffectTypeId.ChargeReversalFireAutoGain,
                StatusBuilder.ReversalBuildupGainer(EffectTypeId.ChargeFireBuildup, EffectParams.FromIdAsList(EffectTypeId.Shock),
                    EffectParams.FromIdAsList(EffectTypeId.ChargeDropFire), 100f, 0.5f, -1f, 1f, -2f)
                .With(x => x.Kind = EffectKind.ReversalCharge)
                .With(x => x.Element = global::Mechanics.Element.Fire)
                .With(x => x.Category = EffectCategory.Negative)
            );

            // Boosted gainer that raises the first Shock entry's Value to 90 and passes 30 as its
            // third numeric argument. It still drops through ChargeDropFire.
            repo.AddImprint(EffectTypeId.ChargeReversalFireAutoGainBoosted,
                StatusBuilder.ReversalBuildupGainer(EffectTypeId.ChargeFireBuildup, EffectParams.FromIdAsList(EffectTypeId.Shock).With(x => x[0].Value=90f),
                    EffectParams.FromIdAsList(EffectTypeId.ChargeDropFire), 100f, 0.5f, 30f, 1f, -2f)
                .With(x => x.Kind = EffectKind.ReversalCharge)
                .With(x => x.Element = global::Mechanics.Element.Fire)
                .With(x => x.Category = EffectCategory.Negative)
            );

            // Second boost: Shock Value 150, third numeric argument 20, and discharge through
            // ChargeDropFire2 with its larger multiplier.
            repo.AddImprint(EffectTypeId.ChargeReversalFireAutoGainBoosted2,
                StatusBuilder.ReversalBuildupGainer(EffectTypeId.ChargeFireBuildup, EffectParams.FromIdAsList(EffectTypeId.Shock).With(x => x[0].Value=150f),
                    EffectParams.FromIdAsList(EffectTypeId.ChargeDropFire2), 100f, 0.5f, 20f, 1f, -2f)
                .With(x => x.Kind = EffectKind.ReversalCharge)
                .With(x => x.Element = global::Mechanics.Element.Fire)
                .With(x => x.Category = EffectCategory.Negative)
            );
            // Third boost: Shock Value 200, third numeric argument 10, and discharge through
            // ChargeDropFire3, the strongest drop.
            repo.AddImprint(EffectTypeId.ChargeReversalFireAutoGainBoosted3,
                StatusBuilder.ReversalBuildupGainer(EffectTypeId.ChargeFireBuildup, EffectParams.FromIdAsList(EffectTypeId.Shock).With(x => x[0].Value=200f),
                    EffectParams.FromIdAsList(EffectTypeId.ChargeDropFire3), 100f, 0.5f, 10f, 1f, -2f)
                .With(x => x.Kind = EffectKind.ReversalCharge)
                .With(x => x.Element = global::Mechanics.Element.Fire)
                .With(x => x.Category = EffectCategory.Negative)
            );

            // Plain-chain discharge that runs only on the initiator pass and needs no target. Its
            // EffectValue of 3.5 is not damage itself but a multiplier on the stored buildup.
            repo.AddImprint(EffectTypeId.ChargeDrop, new EffectImprint(EffectKind.Lightning) {
                EffectValue = 3.5f,
                Category = EffectCategory.Negative,
                Element = global::Mechanics.Element.Fire,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) => {
                    // The status is read from the producer, not a target, so the charge spent is
                    // the one the producer carries. Null means no buildup exists and nothing is
                    // discharged.
                    var charge = self.Producer.Status(EffectTypeId.ChargeBuildup);
                    if (charge != null) {
                        // Example: a buildup of 20 gives 20 * 3.5 = 70, which is handed to the
                        // ChargeDropExplosion effect.
                        var dmg = charge.Buildup*self.EffectValue;
                        // The status is marked unapplied only after its Buildup has been captured
                        // in dmg, so the damage reflects the full charge.
                        charge.isUnapplied = true;
                        // Spawns the explosion from the producer at this effect's world position.
                        // The plain chain passes 200 as the last argument where the fire drops
                        // pass 120, and the FX path is replaced with the blue variant.
                        CreateEffectEntity.AsEffect(
                            EffectDescription.FromId(EffectTypeId.ChargeDropExplosion),
                            self.Producer,
                            true,
                            self.WorldPosition,
                            dmg, 
                           200f)
                            .ReplaceFxPrefabPath("Gameplay/Enemies/Challenge/electricTwins/VFX/ChargeRelieve/ChargeRelieve_Blue_Small");
                        Assets.Entitas.CreateEntity.AsCameraShake();
                    }
                    // The id is reported processed whether or not a status was found, so a drop
                    // with no charge is consumed without effect.
                    return self.EffectId.AsProcessed().AsList();
                }
            });
                        // Fire drop with a 2.5 multiplier, so a buildup of 20 yields 50. It
                        // differs from ChargeDrop only in reading ChargeFireBuildup, passing 120
                        // instead of 200 and using the fire FX.
                        repo.AddImprint(EffectTypeId.ChargeDropFire, new EffectImprint(EffectKind.Lightning) {
                EffectValue = 2.5f,
                Category = EffectCategory.Negative,
                Element = global::Mechanics.Element.Fire,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) => {
                    var charge = self.Producer.Status(EffectTypeId.ChargeFireBuildup);
                    if (charge != null) {
                        var dmg = charge.Buildup*self.EffectValue;
                        charge.isUnapplied = true;
                        CreateEffectEntity.AsEffect(
                            EffectDescription.FromId(EffectTypeId.ChargeDropExplosion),
                            self.Producer,
                            true,
                            self.WorldPosition,
                            dmg, 120f)
                            .ReplaceFxPrefabPath("Gameplay/Enemies/Challenge/electricTwins/VFX/ChargeRelieve/ChargeRelieve_Fire_Small");
                        Assets.Entitas.CreateEntity.AsCameraShake();
                    }
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Same as ChargeDropFire but with a 3.5 multiplier, so a buildup of 20 yields 70. It
            // is paired with the Boosted2 gainer.
            repo.AddImprint(EffectTypeId.ChargeDropFire2, new EffectImprint(EffectKind.Lightning) {
                EffectValue = 3.5f,
                Category = EffectCategory.Negative,
                Element = global::Mechanics.Element.Fire,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) => {
                    var charge = self.Producer.Status(EffectTypeId.ChargeFireBuildup);
                    if (charge != null) {
                        var dmg = charge.Buildup*self.EffectValue;
                        charge.isUnapplied = true;
                        CreateEffectEntity.AsEffect(
                            EffectDescription.FromId(EffectTypeId.ChargeDropExplosion),
                            self.Producer,
                            true,
                            self.WorldPosition,
                            dmg, 120f)
                            .ReplaceFxPrefabPath("Gameplay/Enemies/Challenge/electricTwins/VFX/ChargeRelieve/ChargeRelieve_Fire_Small");
                        Assets.Entitas.CreateEntity.AsCameraShake();
                    }
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Strongest fire drop, with a multiplier of 4, so a buildup of 20 gives 80. It is
            // paired with the Boosted3 gainer.
            repo.AddImprint(EffectTypeId.ChargeDropFire3, new EffectImprint(EffectKind.Lightning) {
                EffectValue = 4f,
                Category = EffectCategory.Negative,
                Element = global::Mechanics.Element.Fire,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) => {
                    var charge = self.Producer.Status(EffectTypeId.ChargeFireBuildup);
                    if (charge != null) {
                        var dmg = charge.Buildup*self.EffectValue;
                        charge.isUnapplied = true;
                        CreateEffectEntity.AsEffect(
                            EffectDescription.FromId(EffectTypeId.ChargeDropExplosion),
                            self.Producer,
                            true,
                            self.WorldPosition,
                            dmg, 120f)
                            .ReplaceFxPrefabPath("Gameplay/Enemies/Challenge/electricTwins/VFX/ChargeRelieve/ChargeRelieve_Fire_Small");
                        Assets.Entitas.CreateEntity.AsCameraShake();
                    }
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Area discharge spawned by every drop effect. It runs on the initiator pass with Aoe
            // 100, and each affection it creates deals its own EffectValue of 30.
            repo.AddImprint(EffectTypeId.ChargeDropExplosion, new EffectImprint(EffectKind.Lightning) {
                Category = EffectCategory.Negative,
                Aoe = 100f,
                FxPrefabPath = "Visuals/Fx/Lightning/Lightning_Energy/FX_Lightning_Energy",
                EffectValue = 30f,
                Element = global::Mechanics.Element.Fire,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) => {
                    // Builds one damage affection on self.Target, placed at the floor point
                    // nearest the bottom of the target's appearance. The affection is forced to
                    // Fire and flagged as electric and as effect damage. Because Target.Appearance
                    // is read here, self.Target must be set.
                    CreateAffectionEntity.AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddWorldPosition(self.Target.Appearance.Bottom.NearestFloorPosition())
                        .AddDamageDealt(self.EffectValue)
                        .ReplaceElement(global::Mechanics.Element.Fire)
                        .With(x => x.isElectric = true)
                        .isEffectDamage = true;
                    // This camera shake comes in addition to the one from the drop, once per
                    // Affect call.
                    Assets.Entitas.CreateEntity.AsCameraShake();
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Charge source with an EffectValue of 1. The fields between here and Affect require a
            // real target (not EmptyTarget) and at least one damage-dealing affection from the
            // initiator on that same target.
            repo.AddImprint(EffectTypeId.ChargeGainOnReceivingDamage, new EffectImprint(EffectKind.Lightning) {
                FxPrefabPath = "Visuals/Fx/Radiance/Radiance_Dot/ElectricFx",
                EffectValue = 1f,
                Category = EffectCategory.Negative,
                Element = global::Mechanics.Element.Fire,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => 
                    self.hasTarget && self.Target != EmptyTarget.Instance &&
                        initiatorAffections.OnTarget.Any(affection => affection.hasDamageDealt && affection.Target == self.Target),
                Affect = (self, affections, initiator, initiatorAffections) => {
                    // Creates ChargeReversal with this effect's producer and the initiator's
                    // producer. Its value is then replaced with this imprint's EffectValue, so
                    // each qualifying hit passes 1 into the gainer.
                    CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.ChargeReversal),
                        self.Producer, initiator.Producer, true)
                        .ReplaceEffectValue(self.EffectValue);
                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }
    }
}
