/*
 * Registers the radiance-element effect imprints in an EffectRepository, with one AddImprint call
 * per effect id. Most imprints run only for the initiating effect. Their Affect step spawns a
 * prefab through ResourceManager, attaches follow-up EffectDescriptions to a component on that
 * prefab, and returns the effect's own id marked as processed. The strength/agility buffs either
 * apply a paired pair of timed statuses or refresh their timers. The barrier takes the damage
 * affections recorded on its target, blocks a share of non-physical hits until its absorption cap
 * is reached, and answers physical hits with radiance damage. The gleam observer rolls a chance to
 * spawn a separate blast effect.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Common.Extensions.Internal;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.UnityModules;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Components;
using Assets.Entitas;
using CodeBase.Gameplay;
using CodeBase.Gameplay.BehaviourModules.Objects.Barriers;
using Gameplay.BehaviourModules.Objects.Bouncing;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace CodeBase.StaticData.Repositories.Effects
{
    /// <summary>
    /// Has no fields or instance members; its only member is the static AddTo registration method.
    /// </summary>
    public class RadianceSpells
    {
        /// <summary>
        /// The Affect and PrerequisitesSatisfied lambdas are only stored on each imprint here, not
        /// run. Prefab loading and spawning therefore happen later, each time an effect of that id
        /// is processed.
        /// </summary>
        public static void AddTo(EffectRepository repo)
        {
            // The kind, the status id, the element, 5 and -0.25f are passed unchanged to
            // StatusBuilder.StatusReapplyOnHit, which builds the whole imprint.
            repo.AddImprint(EffectTypeId.RadianceBreakOnHit,
                StatusBuilder.StatusReapplyOnHit(EffectKind.RadianceBreak, EffectTypeId.ChangeResistRadiance, Element.Radiance, 5, -0.25f));

            // Small spikes tier. EffectValue 80 is the base of the direct damage and
            // SecondaryValue 7 the base of the RadianceAmplify follow-up; both are scaled with
            // ScaledBySpellPower when Affect runs. Affect reads only WorldPosition and Producer,
            // never Target.
            repo.AddImprint(EffectTypeId.RadianceSpikes,
               new EffectImprint(EffectKind.RadianceDamage)
               {
                   Category = EffectCategory.Negative,
                   Targeting = EffectTargeting.SetsExternally,
                   AffectingWithoutTarget = true,
                   Element = Element.Radiance,
                   EffectValue = 80,
                   SecondaryValue = 7,

                   PrerequisitesSatisfied = (effect, affections, initiator, initiatorAffections) =>
                       effect.isInitiator,

                   Affect = (effect, _, _, _) =>
                   {
                       // The FX is snapped to the floor point nearest the effect's position, so a
                       // cast aimed in mid-air still lands the spikes on the ground.
                       var fx = Injected.Instantiate(
                          ResourceManager.Get<GameObject>("Visuals/Fx/RadianceSpikes/RadianceSpikes_Small"),
                          effect.WorldPosition.NearestFloorPosition(),
                          Quaternion.identity);

                       // Computed once and reused for both Value and ValueAmplification, so the
                       // two fields of the amplify effect always match.
                       var dotValue = effect.SecondaryValue.ScaledBySpellPower(effect);

                       // If the prefab has no ApplyEffectOnEvent among its children, the
                       // null-conditional chain stops at once. The FX still appears but carries no
                       // damage. Otherwise the producer is set first, then a Damage effect (Aoe
                       // 120) and a RadianceAmplify effect (Aoe 120) are appended, so the
                       // component applies them on its own event.
                       fx
                        .GetComponentInChildren<ApplyEffectOnEvent>()
                        ?.Do(x => x.SetProducer(effect.Producer))
                        ?.Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage)
                            .With(e => e.Effect.Value = effect.EffectValue.ScaledBySpellPower(effect))
                            .With(e => e.Effect.Element = Element.Radiance)
                            .With(e => e.Effect.Aoe = 120)))
                        ?.Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.RadianceAmplify)
                            .With(e => e.Effect.Value = dotValue)
                            .With(e => e.Effect.ValueAmplification = dotValue)
                            .With(e => e.Effect.Element = Element.Radiance)
                            .With(e => e.Effect.Aoe = 120)));

                       // Only this effect's id is reported as processed. The actual damage is
                       // dealt later by the spawned component, not in this call.
                       return effect.EffectId.AsProcessed().AsList();
                   }
               });

            // Second spikes tier: the big prefab, base damage 100, amplify base 7, and Aoe 300 on
            // both follow-up effects instead of 120.
            repo.AddImprint(EffectTypeId.RadianceSpikes2,
                new EffectImprint(EffectKind.RadianceDamage)
                {
                    Category = EffectCategory.Negative,
                    Targeting = EffectTargeting.SetsExternally,
                    AffectingWithoutTarget = true,
                    Element = Element.Radiance,
                    EffectValue = 100,
                    SecondaryValue = 7,

                    PrerequisitesSatisfied = (effect, affections, initiator, initiatorAffections) =>
                        effect.isInitiator,

                    Affect = (effect, _, _, _) =>
                    {
                        // Same floor-snapped spawn as the small tier, but with the big spikes
                        // prefab.
                        var fx = Injected.Instantiate(
                           ResourceManager.Get<GameObject>("Visuals/Fx/RadianceSpikes/RadianceSpikes_Big"),
                           effect.WorldPosition.NearestFloorPosition(),
                           Quaternion.identity);

                        var dotValue = effect.SecondaryValue.ScaledBySpellPower(effect);

                        // Same null-conditional wiring as the small tier. Only the radius (300)
                        // and the base damage differ.
                        fx
                         .GetComponentInChildren<ApplyEffectOnEvent>()
                         ?.Do(x => x.SetProducer(effect.Producer))
                         ?.Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage)
                             .With(e => e.Effect.Value = effect.EffectValue.ScaledBySpellPower(effect))
                             .With(e => e.Effect.Element = Element.Radiance)
                             .With(e => e.Effect.Aoe = 300)))
                         ?.Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.RadianceAmplify)
                          .With(e => e.Effect.Value = dotValue)
                          .With(e => e.Effect.ValueAmplification = dotValue)
                          .With(e => e.Effect.Element = Element.Radiance)
                          .With(e => e.Effect.Aoe = 300)));

                        return effect.EffectId.AsProcessed().AsList();
                    }
                });

            // Third spikes tier: reuses the big prefab and the 300 radius of tier two, but raises
            // base damage to 130 and the amplify base to 10.
            repo.AddImprint(EffectTypeId.RadianceSpikes3,
                new EffectImprint(EffectKind.RadianceDamage)
                {
                    Category = EffectCategory.Negative,
                    Targeting = EffectTargeting.SetsExternally,
                    AffectingWithoutTarget = true,
                    Element = Element.Radiance,
                    EffectValue = 130,
                    SecondaryValue = 10,

                    PrerequisitesSatisfied = (effect, affections, initiator, initiatorAffections) =>
                        effect.isInitiator,

                    Affect = (effect, _, _, _) =>
                    {
                        var fx = Injected.Instantiate(
                           ResourceManager.Get<GameObject>("Visuals/Fx/RadianceSpikes/RadianceSpikes_Big"),
                           effect.WorldPosition.NearestFloorPosition(),
                           Quaternion.identity);

                        // Before scaling, dotValue here is 10, compared with 7 for the first two
                        // tiers.
                        var dotValue = effect.SecondaryValue.ScaledBySpellPower(effect);

                        fx
                         .GetComponentInChildren<ApplyEffectOnEvent>()
                         ?.Do(x => x.SetProducer(effect.Producer))
                         ?.Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage)
                             .With(e => e.Effect.Value = effect.EffectValue.ScaledBySpellPower(effect))
                             .With(e => e.Effect.Element = Element.Radiance)
                             .With(e => e.Effect.Aoe = 300)))
                         ?.Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.RadianceAmplify)
                             .With(e => e.Effect.Value = dotValue)
                             .With(e => e.Effect.ValueAmplification = dotValue)
                             .With(e => e.Effect.Element = Element.Radiance)
                             .With(e => e.Effect.Aoe = 300)));

                        return effect.EffectId.AsProcessed().AsList();
                    }
                });



            // First strength/agility buff tier: EffectValue 5 becomes the value of both stat
            // statuses. This imprint does not set AffectingWithoutTarget, and Affect reads
            // effect.Target.
            repo.AddImprint(EffectTypeId.StrAgBuff, new EffectImprint(EffectKind.RadianceStatBuff)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 5,
                Element = Element.Radiance,
                PrerequisitesSatisfied = (effect, _, _, _) =>
                    effect.isInitiator,

                Affect = (effect, _, initiator, _) =>
                {
                    // The stamp FX is placed at the bottom of the target's Appearance, so the
                    // target must have one when this runs.
                    Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Visuals/Fx/RadianceStamp/RadianceStamp"),
                        effect.Target.Appearance.Bottom,
                        Quaternion.identity);

                    // Both statuses last 120 seconds, and a refresh resets them to the same 120.
                    var duration = 120f;
                    // The second key is this imprint's own id, so each tier finds only the
                    // statuses it created itself. StrAgBuff2 and StrAgBuff3 pass their own ids.
                    var strength = effect.Target.Status(EffectTypeId.ChangeStrength, EffectTypeId.StrAgBuff);
                    // The strength status alone decides between applying and refreshing. Agility
                    // is assumed to have been applied together with it.
                    if (strength is null)
                    {
                        // Fresh application: each status starts with value 5 and both TimeLeft and
                        // Duration set to 120. The agility status below gets the same numbers.
                        StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.ChangeStrength), effect.Producer, initiator.Target, effect.EffectId)
                            .ReplaceEffectValue(effect.EffectValue)
                            .AddTimeLeft(duration)
                            .AddDuration(duration);
                        StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.ChangeAgility), effect.Producer, initiator.Target, effect.EffectId)
                            .ReplaceEffectValue(effect.EffectValue)
                            .AddTimeLeft(duration)
                            .AddDuration(duration);
                    }
                    else
                    {
                        // Refresh path: only the remaining time is reset to 120. The stat value is
                        // left as it was, and no second pair of statuses is stacked.
                        strength.ReplaceTimeLeft(duration);
                        // The null-conditional means a missing agility status is skipped rather
                        // than re-created.
                        effect.Target.Status(EffectTypeId.ChangeAgility, EffectTypeId.StrAgBuff)
                            ?.ReplaceTimeLeft(duration);
                    }

                    // The buff is reported as processed whichever branch ran.
                    return effect.EffectId.AsProcessed().AsList();
                }
            });

            // Second buff tier: identical flow with value 7, and its own id as the lookup key.
            repo.AddImprint(EffectTypeId.StrAgBuff2, new EffectImprint(EffectKind.RadianceStatBuff)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 7,
                Element = Element.Radiance,
                PrerequisitesSatisfied = (effect, _, _, _) =>
                    effect.isInitiator,

                Affect = (effect, _, initiator, _) =>
                {
                    Injected.Instantiate(
                       ResourceManager.Get<GameObject>("Visuals/Fx/RadianceStamp/RadianceStamp"),
                       effect.Target.Appearance.Bottom,
                       Quaternion.identity);

                    var duration = 120f;
                    // Keyed by StrAgBuff2, so an existing tier-one buff on the same target is not
                    // treated as this one and is not refreshed.
                    var strength = effect.Target.Status(EffectTypeId.ChangeStrength, EffectTypeId.StrAgBuff2);
                    if (strength is null)
                    {
                        StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.ChangeStrength), effect.Producer, initiator.Target, effect.EffectId)
                            .ReplaceEffectValue(effect.EffectValue)
                            .AddTimeLeft(duration)
                            .AddDuration(duration);
                        StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.ChangeAgility), effect.Producer, initiator.Target, effect.EffectId)
                            .ReplaceEffectValue(effect.EffectValue)
                            .AddTimeLeft(duration)
                            .AddDuration(duration);
                    }
                    else
                    {
                        strength.ReplaceTimeLeft(duration);
                        effect.Target.Status(EffectTypeId.ChangeAgility, EffectTypeId.StrAgBuff2)
                            ?.ReplaceTimeLeft(duration);
                    }

                    return effect.EffectId.AsProcessed().AsList();
                }
            });

            // Third buff tier: identical flow with value 10, keyed by StrAgBuff3.
            repo.AddImprint(EffectTypeId.StrAgBuff3, new EffectImprint(EffectKind.RadianceStatBuff)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 10,
                Element = Element.Radiance,
                PrerequisitesSatisfied = (effect, _, _, _) =>
                    effect.isInitiator,

                Affect = (effect, _, initiator, _) =>
                {
                    Injected.Instantiate(
                       ResourceManager.Get<GameObject>("Visuals/Fx/RadianceStamp/RadianceStamp"),
                       effect.Target.Appearance.Bottom,
                       Quaternion.identity);

                    var duration = 120f;
                    // Keyed by StrAgBuff3. Example: a target holding a tier-two buff gets a
                    // separate 10-point pair from this tier.
                    var strength = effect.Target.Status(EffectTypeId.ChangeStrength, EffectTypeId.StrAgBuff3);
                    if (strength is null)
                    {
                        StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.ChangeStrength), effect.Producer, initiator.Target, effect.EffectId)
                            .ReplaceEffectValue(effect.EffectValue)
                            .AddTimeLeft(duration)
                            .AddDuration(duration);
                        StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.ChangeAgility), effect.Producer, initiator.Target, effect.EffectId)
                            .ReplaceEffectValue(effect.EffectValue)
                            .AddTimeLeft(duration)
                            .AddDuration(duration);
                    }
                    else
                    {
                        strength.ReplaceTimeLeft(duration);
                        effect.Target.Status(EffectTypeId.ChangeAgility, EffectTypeId.StrAgBuff3)
                            ?.ReplaceTimeLeft(duration);
                    }

                    return effect.EffectId.AsProcessed().AsList();
                }
            });

            // First orb tier: base damage 20, and Duration 10 becomes the orb's self-destruct
            // fuse.
            repo.AddImprint(EffectTypeId.RadianceOrb, new EffectImprint(EffectKind.RadianceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Radiance,
                EffectValue = 20,
                Duration = 10,
                AffectingWithoutTarget = true,

                PrerequisitesSatisfied = (effect, _, _, _) =>
                        effect.isInitiator,

                Affect = (effect, _, _, _) =>
                {
                    // Spawned exactly at WorldPosition, with no floor snapping, unlike the spikes.
                    var fx = Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Visuals/Fx/SpikeRadiantReflect/RadianceAffectingOrb"),
                        effect.WorldPosition,
                        Quaternion.identity);

                    // Not null-checked before use, so the prefab must contain an AffectingOrb
                    // among its children.
                    var orb = fx.GetComponentInChildren<AffectingOrb>();

                    orb.SetProducer(effect.Producer);
                    // The fuse is set before the component is enabled, so the countdown starts
                    // with the effect's Duration rather than the prefab's default.
                    fx.GetComponent<ISelfDestruct>()
                        .With(x => x.SetFuseTime(effect.Duration))
                        .With(x => x.enabled = true);

                    // A null or empty list is replaced with a new one so that Add below cannot
                    // fail. A non-empty list from the prefab is kept, and the new effect is added
                    // to what it already holds.
                    if (orb.Effects.IsNullOrEmpty())
                        orb.Effects = new List<EffectDescription>();

                    // SecondaryValue rises by tier (1, 2, 3), and Value is the base damage scaled
                    // by spell power. Example: with no scaling, tier one hits for 20 with
                    // SecondaryValue 1.
                    orb.Effects.Add(EffectDescription.FromId(EffectTypeId.DamageAmplifiedByRadiance)
                        .With(x => x.Effect.Element = Element.Radiance)
                        .With(x => x.Effect.SecondaryValue = 1)
                        .With(x => x.Effect.Value = effect.EffectValue.ScaledBySpellPower(effect))
                    );
                    return effect.EffectId.AsProcessed().AsList();
                }
            });

            // Second orb tier: base damage 25, fuse 11, SecondaryValue 2.
            repo.AddImprint(EffectTypeId.RadianceOrb2, new EffectImprint(EffectKind.RadianceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Radiance,
                EffectValue = 25,
                Duration = 11,
                AffectingWithoutTarget = true,

                PrerequisitesSatisfied = (effect, _, _, _) =>
                        effect.isInitiator,

                Affect = (effect, _, _, _) =>
                {
                    var fx = Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Visuals/Fx/SpikeRadiantReflect/RadianceAffectingOrb"),
                        effect.WorldPosition,
                        Quaternion.identity);

                    var orb = fx.GetComponentInChildren<AffectingOrb>();

                    orb.SetProducer(effect.Producer);
                    fx.GetComponent<ISelfDestruct>()
                        .With(x => x.SetFuseTime(effect.Duration))
                        .With(x => x.enabled = true);

                    if (orb.Effects.IsNullOrEmpty())
                        orb.Effects = new List<EffectDescription>();

                    // Only SecondaryValue 2 and the base of 25 differ from tier one.
                    orb.Effects.Add(EffectDescription.FromId(EffectTypeId.DamageAmplifiedByRadiance)
                        .With(x => x.Effect.Element = Element.Radiance)
                        .With(x => x.Effect.SecondaryValue = 2)
                        .With(x => x.Effect.Value = effect.EffectValue.ScaledBySpellPower(effect))
                    );

                    return effect.EffectId.AsProcessed().AsList();
                }
            });

            // Third orb tier: base damage 30, fuse 13, SecondaryValue 3.
            repo.AddImprint(EffectTypeId.RadianceOrb3, new EffectImprint(EffectKind.RadianceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Radiance,
                EffectValue = 30,
                Duration = 13,
                AffectingWithoutTarget = true,

                PrerequisitesSatisfied = (effect, _, _, _) =>
                        effect.isInitiator,

                Affect = (effect, _, _, _) =>
                {
                    var fx = Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Visuals/Fx/SpikeRadiantReflect/RadianceAffectingOrb"),
                        effect.WorldPosition,
                        Quaternion.identity);

                    var orb = fx.GetComponentInChildren<AffectingOrb>();

                    orb.SetProducer(effect.Producer);
                    fx.GetComponent<ISelfDestruct>()
                        .With(x => x.SetFuseTime(effect.Duration))
                        .With(x => x.enabled = true);

                    if (orb.Effects.IsNullOrEmpty())
                        orb.Effects = new List<EffectDescription>();

                    // Only SecondaryValue 3 and the base of 30 differ from tier one.
                    orb.Effects.Add(EffectDescription.FromId(EffectTypeId.DamageAmplifiedByRadiance)
                        .With(x => x.Effect.Element = Element.Radiance)
                        .With(x => x.Effect.SecondaryValue = 3)
                        .With(x => x.Effect.Value = effect.EffectValue.ScaledBySpellPower(effect))
                    );

                    return effect.EffectId.AsProcessed().AsList();
                }
            });

            // Barrier imprint. RemainsReadyAfterProcessed lets it handle hit after hit until it
            // breaks. EffectValue 0.3 is the fraction of each non-physical hit that Block removes.
            // Absorption 400 sets how much blocked damage it can take.
            repo.AddImprint(EffectTypeId.RadianceBarrier,
                new EffectImprint(EffectKind.Barrier)
                {
                    Element = Element.Radiance,
                    Category = EffectCategory.Positive,
                    Targeting = EffectTargeting.SetsExternally,
                    RemainsReadyAfterProcessed = true,
                    Absorption = 400,
                    EffectValue = 0.3f,
                    FxPrefabPath = "Visuals/Fx/Barrier/Barrier_RadianceReflect",
                    FxIgnoresNailedPoint = true,

                    PrerequisitesSatisfied = (block, affections, initiator, initiatorAffections) =>
                    {
                        // The barrier needs a real target. A missing Target component, or the
                        // EmptyTarget sentinel, rules it out.
                        if (!block.hasTarget || block.Target == EmptyTarget.Instance)
                            return false;

                        // Triggers only when the initiating effect recorded dealt damage on the
                        // barrier's own target. Other affections of the same effect do not count.
                        return initiatorAffections.OnTarget.Any(affection =>
                         affection.hasDamageDealt && affection.Target == block.Target);
                    },

                    Affect = (self, affections, initiator, initiatorAffections) =>
                    {
                        // Uses the same filter as the prerequisite, so at least one damage is
                        // found whenever Affect runs. The query is lazy and is evaluated by the
                        // loop.
                        var allDamages = initiatorAffections.OnTarget
                           .Where(damage =>
                                damage.hasDamageDealt && damage.Target == self.Target);

                        var processed = new List<ProcessedEffect>();
                        // Hits are handled in order. Once a blocked hit pushes absorption to the
                        // cap, the loop breaks: that hit is not added to processed and any later
                        // hits are left untouched.
                        foreach (var damage in allDamages)
                        {
                            // Non-physical damage is partly blocked and counts toward the cap.
                            // Physical damage is not reduced but triggers the radiance
                            // counter-strike.
                            if (damage.Element != Element.Physical)
                            {
                                if (AffectAsBlockable(damage))
                                    break;
                            }
                            else
                                AffectAsLightning(damage);

                            // Each handled hit adds one processed entry, tied to that affection's
                            // effect link id, so the barrier can report several hits from one
                            // initiator.
                            processed.Add(self.EffectId
                                 .AsProcessed(damage.effectLink.Id));
                        }
                        return processed;

                        // Splits a hit into a blocked part and a remainder, and writes both back
                        // onto the affection. Example: 200 damage with blockValue 0.3 gives
                        // remainder 140 and blocked 60. ZeroIfNegative keeps the remainder at 0 if
                        // blockValue is above 1.
                        float Block(AffectionEntity blockableDamage, float blockValue)
                        {
                            var sumDamage = blockableDamage.DamageDealt;
                            var remainder = (sumDamage * (1 - blockValue)).ZeroIfNegative();
                            var blocked = sumDamage - remainder;
                            blockableDamage.ReplaceBlocked(blocked);
                            blockableDamage.ReplaceDamageDealt(remainder);

                            return blocked;
                        }

                        // Marks the attack entity linked to the initiating effect as blocked. If
                        // the effect has no attack link, or the id no longer resolves to an
                        // entity, nothing happens.
                        void BlockAttackEntityOn(EffectEntity initiatorEffect)
                        {
                            if (initiatorEffect.hasAttackLink)
                            {
                                var attackContext = StaticCleaners.AttackContext();
                                var attack = attackContext.GetEntityWithId(initiatorEffect.attackLink.Id);

                                attack?.With(a =>
                                {
                                    a.isBlocked = true;
                                });
                            }
                        }

                        // Order matters: block, add the blocked part to Absorbed, mark the attack,
                        // then compare with MaxAbsorbed. Example: Absorbed 380 plus a blocked 60
                        // gives 440, which breaks the barrier if that is at least MaxAbsorbed.
                        // Returning true tells the loop to stop.
                        bool AffectAsBlockable(AffectionEntity damage)
                        {
                            var blockedDamage = Block(damage, self.EffectValue);
                            AbsorbDamage(blockedDamage);

                            BlockAttackEntityOn(initiator);

                            if (self.Absorbed >= self.MaxAbsorbed)
                            {
                                // The FX is crushed before the effect is flagged unapplied. Later
                                // hits in the same batch are skipped by the break in the loop.
                                DestroyFx(self);
                                self.isUnapplied = true;
                                return true;
                            }

                            return false;
                        }

                        // Builds a DamageAmplifiedByRadiance effect from the barrier's target and
                        // the damage's producer. Its value is a flat 50 scaled by the barrier's
                        // own spell power. A small lightning FX plays at the producer's position.
                        void AffectAsLightning(AffectionEntity damage)
                        {
                            var dmg = 50f;

                            EffectDescription.FromId(EffectTypeId.DamageAmplifiedByRadiance)
                                .AsEffect(self.Target, damage.Producer, true)
                                .ReplaceElement(Element.Radiance)
                                .ReplaceEffectValue(dmg.ScaledBySpellPower(self));

                            CreateEntity.AsEffectFx("Visuals/Fx/SawExpLightning/ExpLightning_VerySmall", damage.Producer.Appearance.transform.position);
                        }

                        // The first block creates the Absorbed value from the blocked amount
                        // alone. Later blocks add to the running total.
                        void AbsorbDamage(float damageValue)
                        {
                            self.ReplaceAbsorbed(self.hasAbsorbed
                                ? self.Absorbed + damageValue
                                : damageValue);
                        }

                        // Finds the FX entity by the effect's FxLink. It is crushed and destroyed
                        // only if its GameObject has a CrushableBarrier; otherwise it is left in
                        // place.
                        void DestroyFx(EffectEntity effectEntity)
                        {
                            var fxEntity = StaticCleaners.GameContext()
                                .GetEntityWithFxId(effectEntity.FxLink);

                            var barrier = fxEntity.GameObj.GetComponent<CrushableBarrier>();
                            // Uses Unity's object-to-bool conversion, so a missing or destroyed
                            // component both count as false.
                            if (barrier)
                            {
                                barrier.Crush();
                                fxEntity.Destroy();
                            }
                        }
                    }
                });

            // Observer that watches fast strikes. It fires only for strikes from the same producer
            // whose origin is FastStrike, and only when the struck target already carries a
            // RadianceDot-kind status.
            repo.AddImprint(EffectTypeId.RadianceBlastOnGleam,
                new EffectImprint(EffectKind.RadianceDotObserver)
                {
                    Targeting = EffectTargeting.SetsExternally,
                    Category = EffectCategory.Positive,
                    Element = Element.Radiance,

                    PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                        initiator.Producer == self.Producer
                        && initiator.hasOrigin
                        && initiator.Origin == DamageOrigin.FastStrike
                        && initiator.Target.HasStatusOfKind(EffectKind.RadianceDot),

                    Affect = (self, _, initiator, _) =>
                    {
                        // Random.Range with float bounds can return 1 inclusive, and the test is
                        // <=, so each qualifying strike has about a 7% chance to trigger the
                        // blast.
                        float chance = 0.07f;
                        if (UnityEngine.Random.Range(0f, 1f) <= chance)
                        {
                            // The blast is created at the struck position with the observer's
                            // producer. Its value is replaced with three times the player's
                            // calculated damage, overriding the imprint's base of 30. Example: 40
                            // calculated damage gives a 120 blast.
                            EffectDescription.FromId(EffectTypeId.RadianceBlastNonVibrance)
                                .AsEffect(self.Producer, initiator.WorldPosition, true, 0)
                                .ReplaceEffectValue(
                                (Player.Get.CalculateDamage() * 3f));
                        }
                        // Reported as processed whether the roll succeeded or not.
                        return self.EffectId.AsProcessed().AsList();
                    }
                });

            // Blast spawned by the gleam observer. EffectValue 30 is only a default, because the
            // observer replaces it. Aoe is 50.
            repo.AddImprint(EffectTypeId.RadianceBlastNonVibrance,
                new EffectImprint(EffectKind.RadianceDamage)
                {
                    Category = EffectCategory.Negative,
                    Targeting = EffectTargeting.SetsExternally,
                    Element = Element.Radiance,
                    EffectValue = 30,
                    Aoe = 50,

                    PrerequisitesSatisfied = (effect, _, _, _) =>
                        effect.isInitiator,

                    Affect = (self, _, _, _) =>
                    {
                        // Damage is written directly as a new affection on self.Target, with the
                        // value scaled by spell power and the isEffectDamage flag set, instead of
                        // being routed through another effect.
                        CreateAffectionEntity.AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(self.EffectValue.ScaledBySpellPower(self))
                            .ReplaceElement(Element.Radiance)
                            .With(a => a.isEffectDamage = true);

                        // Only a visual; it has no gameplay effect.
                        CreateEntity.AsEffectFx("Visuals/Fx/SawExpLightning/ExpLightning_Small", self.WorldPosition);

                        return self.EffectId.AsProcessed().AsList();
                    }
                });

            // Built entirely by StatusBuilder.StatusAmplifyOnHit. The named arguments set the
            // RadianceDot status id, duration 15, period 1, value amplification 1, duration
            // amplification 1.5 and a duration cap of 8.
            repo.AddImprint(EffectTypeId.RadianceEnchantLong,
             StatusBuilder.StatusAmplifyOnHit(
                 kind: EffectKind.RadianceAmplify,
                 statusId: EffectTypeId.RadianceDot,
                 duration: 15f,
                 period: 1,
                 element: Element.Radiance,
                 valueAmplification: 1,
                 durationAmplification: 1.5f,
                 durationCap: 8));
        }
    }
}
