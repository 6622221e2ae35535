/*
 * Registers the ice-element effect imprints into an EffectRepository. Each imprint pairs fixed
 * numbers with a PrerequisitesSatisfied gate and an Affect callback that receive the same four
 * arguments (self, affections, initiator, initiatorAffections). The Affect callbacks work in one
 * of two ways. Some spawn a prefab and append EffectDescription entries to the effect list of one
 * of its components, which then applies them. Others create affection or effect entities directly.
 * Freeze buildup ties many spells together: they create FreezeBuildupGainer effects, and that
 * imprint is built with FreezeBuildupStatus and FreezeApplier, which applies the Freeze status.
 * The three private helpers at the end serve only the IceBarrier callback.
 */
using System.Linq;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.StaticData;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.Entitas;
using CodeBase.Gameplay;
using CodeBase.Gameplay.BehaviourModules;
using Gameplay.BehaviourModules.Objects.Bouncing;
using CodeBase.Gameplay.BehaviourModules.Objects.Barriers;
using CodeBase.View.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Gameplay.EffectProcessing.StatusEffects;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Common;
using Assets.CodeBase.Infrastructure;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.StaticData.Repositories;

namespace CodeBase.StaticData.Repositories.Effects
{
    /// <summary>
    /// Static holder with no instance state; all work happens when AddTo runs and later when the
    /// registered callbacks are invoked.
    /// </summary>
    public class IceSpells
    {
        /// <summary>
        /// Adds every ice imprint to repo in one pass. Imprints refer to each other only through
        /// EffectTypeId values, such as FreezeBuildupGainer, FreezeApplier and Freeze, so the order
        /// of the AddImprint calls does not matter to the code shown.
        /// </summary>
        public static void AddTo(Assets.CodeBase.StaticData.Repositories.EffectRepository repo)
        {
            // Tier 1 geyser: damage 70, frost amplify 7, area 120, buildup base 30. Tiers 2 and 3
            // repeat this body with area 300 and larger numbers. Like most imprints here, its gate
            // passes only when self.isInitiator is set.
            repo.AddImprint(EffectTypeId.GlacierGeyser, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                EffectValue = 70,
                SecondaryValue = 7,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The fountain is placed at the floor point nearest the effect's world
                    // position, not at the raw position, so it sits on the ground even when the
                    // cast point is in the air.
                    var fountain = Assets.CodeBase.Infrastructure.Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Visuals/Fx/FreezingFountain/FreezingFountain"),
                        self.WorldPosition.NearestFloorPosition(), Quaternion.identity);

                    // The prefab must carry an ApplyEffectOnEvent somewhere in its hierarchy;
                    // everything below writes into that one component.
                    var applyEffectOnEvent = fountain.GetComponentInChildren<ApplyEffectOnEvent>();
                    // Hands the caster over so the effects the fountain applies later are credited
                    // to the same producer as this effect.
                    applyEffectOnEvent.SetProducer(self.Producer);

                    // Ensures a list exists before the Add calls. A null list or an empty one is
                    // replaced with a fresh list. A non-empty list from the prefab is kept, and
                    // the entries below are appended after its own.
                    if (applyEffectOnEvent.Effects.IsNullOrEmpty())
                    {
                        applyEffectOnEvent.Effects = new System.Collections.Generic.List<EffectDescription>();
                    }

                    // The damage entry's value is the imprint's EffectValue passed through
                    // ScaledBySpellPower with this effect entity, so tier 1 starts from 70 before
                    // scaling.
                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage).With(
                        x => x.Effect.Aoe = 120).With(x => x.Effect.Element = Element.Ice).With(
                        x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));

                    // Base freeze buildup for tier 1; tiers 2 and 3 use 40 and 50.
                    float value = 30;

                    // Scaled once and reused, so the gainer's Effect.Value and its InitialBuildup
                    // below always hold the same number.
                    float freezeBuildup = value.ScaledBySpellPower(self);
                    
                    // Adds buildup to enemies in the same 120 area. Max stays 100 at every tier,
                    // so only the initial amount changes between tiers.
                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer).With(
                            x => x.Effect.Aoe = 120).With(x => x.Effect.Value = freezeBuildup)
                        .With(x => x.Buildup = new BuildupDescription() { InitialBuildup = freezeBuildup, Max = 100}));

                    // ValueAmplification and Value both get the scaled SecondaryValue. For tier 1
                    // that is 7 before scaling.
                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.FrostAmplify).With(
                            x => x.Effect.Aoe = 120).With(x => x.Effect.ValueAmplification = self.SecondaryValue.ScaledBySpellPower(self)).With(
                            x => x.Effect.Value = self.SecondaryValue.ScaledBySpellPower(self)));

                    // The returned list holds one ProcessedEffect for this effect's id. The actual
                    // hits happen later, through the spawned fountain.
                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
            
            // Tier 2 geyser: the same steps as tier 1, with EffectValue 90, buildup base 40 and
            // area 300 on all three entries.
            repo.AddImprint(EffectTypeId.GlacierGeyser2, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                EffectValue = 90,
                SecondaryValue = 7,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var fountain = Assets.CodeBase.Infrastructure.Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Visuals/Fx/FreezingFountain/FreezingFountain"),
                        self.WorldPosition.NearestFloorPosition(), Quaternion.identity);

                    var applyEffectOnEvent = fountain.GetComponentInChildren<ApplyEffectOnEvent>();
                    applyEffectOnEvent.SetProducer(self.Producer);

                    if (applyEffectOnEvent.Effects.IsNullOrEmpty())
                    {
                        applyEffectOnEvent.Effects = new System.Collections.Generic.List<EffectDescription>();
                    }

                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage).With(
                        x => x.Effect.Aoe = 300).With(x => x.Effect.Element = Element.Ice).With(
                        x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));

                    // Tier 2 buildup base; it is scaled exactly like tier 1's 30.
                    float value = 40;

                    float freezeBuildup = value.ScaledBySpellPower(self);
                    
                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer).With(
                            x => x.Effect.Aoe = 300).With(x => x.Effect.Value = freezeBuildup)
                        .With(x => x.Buildup = new BuildupDescription() { InitialBuildup = freezeBuildup, Max = 100}));

                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.FrostAmplify).With(
                        x => x.Effect.Aoe = 300).With(x => x.Effect.ValueAmplification = self.SecondaryValue.ScaledBySpellPower(self)).With(
                        x => x.Effect.Value = self.SecondaryValue.ScaledBySpellPower(self)));

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
            
            // Tier 3 geyser: EffectValue 110, SecondaryValue 10, buildup base 50 and area 300,
            // with otherwise the same steps.
            repo.AddImprint(EffectTypeId.GlacierGeyser3, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                EffectValue = 110,
                SecondaryValue = 10,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var fountain = Assets.CodeBase.Infrastructure.Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Visuals/Fx/FreezingFountain/FreezingFountain"),
                        self.WorldPosition.NearestFloorPosition(), Quaternion.identity);

                    var applyEffectOnEvent = fountain.GetComponentInChildren<ApplyEffectOnEvent>();
                    applyEffectOnEvent.SetProducer(self.Producer);

                    if (applyEffectOnEvent.Effects.IsNullOrEmpty())
                    {
                        applyEffectOnEvent.Effects = new System.Collections.Generic.List<EffectDescription>();
                    }

                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage).With(
                        x => x.Effect.Aoe = 300).With(x => x.Effect.Element = Element.Ice).With(
                        x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));

                    float value = 50;

                    float freezeBuildup = value.ScaledBySpellPower(self);
                    
                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer).With(
                            x => x.Effect.Aoe = 300).With(x => x.Effect.Value = freezeBuildup)
                        .With(x => x.Buildup = new BuildupDescription() { InitialBuildup = freezeBuildup, Max = 100}));

                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.FrostAmplify).With(
                        x => x.Effect.Aoe = 300).With(x => x.Effect.ValueAmplification = self.SecondaryValue.ScaledBySpellPower(self)).With(
                        x => x.Effect.Value = self.SecondaryValue.ScaledBySpellPower(self)));

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
            
            // A geyser variant with no frost: it adds only the damage and buildup entries, and no
            // FrostAmplify entry. Its numbers match tier 1 (70 damage, area 120).
            repo.AddImprint(EffectTypeId.GlacierGeyserNoFrost, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                EffectValue = 70,
                SecondaryValue = 7,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var fountain = Assets.CodeBase.Infrastructure.Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Visuals/Fx/FreezingFountain/FreezingFountain"),
                        self.WorldPosition.NearestFloorPosition(), Quaternion.identity);

                    var applyEffectOnEvent = fountain.GetComponentInChildren<ApplyEffectOnEvent>();
                    applyEffectOnEvent.SetProducer(self.Producer);

                    if (applyEffectOnEvent.Effects.IsNullOrEmpty())
                    {
                        applyEffectOnEvent.Effects = new System.Collections.Generic.List<EffectDescription>();
                    }

                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage).With(
                        x => x.Effect.Aoe = 120).With(x => x.Effect.Element = Element.Ice).With(
                        x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));

                    // Unlike the other geysers, the buildup here is the raw SecondaryValue, 7,
                    // with no ScaledBySpellPower, so spell power does not change it.
                    float freezeBuildup = self.SecondaryValue;
                    
                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer).With(
                            x => x.Effect.Aoe = 120).With(x => x.Effect.Value = freezeBuildup)
                        .With(x => x.Buildup = new BuildupDescription() { InitialBuildup = freezeBuildup, Max = 100}));

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
            
            // Tier 1 weapon fall: damage 130 in area 300, plus a buildup of 20 that rises to 30
            // when the target already carries an IceDot status. Tiers 2 and 3 change only the
            // numbers.
            repo.AddImprint(EffectTypeId.IceWeapons, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                EffectValue = 130,
                SecondaryValue = 20,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Uses the single weapon-fall prefab at the nearest floor point. As with the
                    // geyser, that prefab's ApplyEffectOnEvent carries the hits.
                    var weaponFall = Assets.CodeBase.Infrastructure.Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/WeaponFall/WeaponFall_Single"),
                        self.WorldPosition.NearestFloorPosition(), Quaternion.identity);

                    var applyEffectOnEvent = weaponFall.GetComponentInChildren<ApplyEffectOnEvent>();
                    applyEffectOnEvent.SetProducer(self.Producer);

                    if (applyEffectOnEvent.Effects.IsNullOrEmpty())
                    {
                        applyEffectOnEvent.Effects = new System.Collections.Generic.List<EffectDescription>();
                    }

                    // The damage is scaled by spell power; the buildup below is not.
                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage).With(
                        x => x.Effect.Aoe = 300).With(x => x.Effect.Element = Element.Ice).With(
                        x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));

                    // The buildup starts from SecondaryValue without scaling. For tier 1 that is
                    // 20, giving 20 or 30; tier 2 gives 30 or 40; tier 3 gives 40 or 50.
                    float value = self.SecondaryValue;

                    // This reads self.Target's statuses at cast time, when the spell is created,
                    // not when the fall lands. A status gained or lost in between does not change
                    // the amount.
                    if (self.Target.HasStatusOfKind(EffectKind.IceDot))
                    {
                        value += 10;
                    }

                    float freezeBuildup = value;

                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer).With(
                            x => x.Effect.Aoe = 300).With(x => x.Effect.Value = freezeBuildup)
                        .With(x => x.Buildup = new BuildupDescription() { InitialBuildup = freezeBuildup, Max = 100}));

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
            
            // Tier 2 weapon fall: EffectValue 160, SecondaryValue 30, with the same IceDot bonus
            // of 10.
            repo.AddImprint(EffectTypeId.IceWeapons2, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                EffectValue = 160,
                SecondaryValue = 30,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var weaponFall = Assets.CodeBase.Infrastructure.Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/WeaponFall/WeaponFall_Single"),
                        self.WorldPosition.NearestFloorPosition(), Quaternion.identity);

                    var applyEffectOnEvent = weaponFall.GetComponentInChildren<ApplyEffectOnEvent>();
                    applyEffectOnEvent.SetProducer(self.Producer);

                    if (applyEffectOnEvent.Effects.IsNullOrEmpty())
                    {
                        applyEffectOnEvent.Effects = new System.Collections.Generic.List<EffectDescription>();
                    }

                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage).With(
                        x => x.Effect.Aoe = 300).With(x => x.Effect.Element = Element.Ice).With(
                        x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));

                    float value = self.SecondaryValue;

                    if (self.Target.HasStatusOfKind(EffectKind.IceDot))
                    {
                        value += 10;
                    }

                    float freezeBuildup = value;

                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer).With(
                            x => x.Effect.Aoe = 300).With(x => x.Effect.Value = freezeBuildup)
                        .With(x => x.Buildup = new BuildupDescription() { InitialBuildup = freezeBuildup, Max = 100}));

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
            
            // Tier 3 weapon fall: EffectValue 200, SecondaryValue 40, with the same IceDot bonus
            // of 10.
            repo.AddImprint(EffectTypeId.IceWeapons3, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                EffectValue = 200,
                SecondaryValue = 40,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var weaponFall = Assets.CodeBase.Infrastructure.Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/WeaponFall/WeaponFall_Single"),
                        self.WorldPosition.NearestFloorPosition(), Quaternion.identity);

                    var applyEffectOnEvent = weaponFall.GetComponentInChildren<ApplyEffectOnEvent>();
                    applyEffectOnEvent.SetProducer(self.Producer);

                    if (applyEffectOnEvent.Effects.IsNullOrEmpty())
                    {
                        applyEffectOnEvent.Effects = new System.Collections.Generic.List<EffectDescription>();
                    }

                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage).With(
                        x => x.Effect.Aoe = 300).With(x => x.Effect.Element = Element.Ice).With(
                        x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));

                    float value = self.SecondaryValue;

                    if (self.Target.HasStatusOfKind(EffectKind.IceDot))
                    {
                        value += 10;
                    }

                    float freezeBuildup = value;

                    applyEffectOnEvent.Effects.Add(EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer).With(
                            x => x.Effect.Aoe = 300).With(x => x.Effect.Value = freezeBuildup)
                        .With(x => x.Buildup = new BuildupDescription() { InitialBuildup = freezeBuildup, Max = 100}));

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
            
            // A positive barrier whose target is set from outside. It halves incoming physical
            // damage (EffectValue 0.5 is the fraction passed to BlockDamage), keeps a running
            // Absorbed total and breaks once that total reaches MaxAbsorbed.
            repo.AddImprint(EffectTypeId.IceBarrier, new EffectImprint(EffectKind.Barrier)
            {
                Element = Element.Ice,
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                RemainsReadyAfterProcessed = true,
                Absorption = 100,
                EffectValue = 0.5f,
                FxIgnoresNailedPoint = true,
                FxPrefabPath = "Visuals/Fx/Barrier/Barrier_Ice",
                PrerequisitesSatisfied = (block, affections, initiator, initiatorAffections) =>
                {
                    // The barrier reacts only when it has a real target (not EmptyTarget.Instance)
                    // and the initiator's affections include damage dealt to that same target.
                    // Otherwise Affect is not reached for this initiator.
                    return block.hasTarget && block.Target != EmptyTarget.Instance &&
                   initiatorAffections.OnTarget.Any(affection => affection.hasDamageDealt && affection.Target == block.Target);
                },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Picks the same damage affections the gate checked. The query is lazy, so it
                    // is evaluated as the foreach walks it.
                    var appliesToDamage = initiatorAffections.OnTarget
                        .Where(damage => damage.hasDamageDealt && damage.Target == self.Target);

                    var processed = new System.Collections.Generic.List<ProcessedEffect>();

                    // Affections are handled in enumeration order. When one exhausts the barrier,
                    // the loop stops, and later damage affections from the same initiator pass
                    // through unblocked.
                    foreach (var applicableDamage in appliesToDamage)
                    {
                        // Only Physical damage is reduced. Damage of any other element skips this
                        // block but is still recorded as processed below.
                        if (applicableDamage.Element == Element.Physical)
                        {
                            // BlockDamage lowers the affection's DamageDealt in place and returns
                            // the amount removed. Example: 40 incoming with 0.5 gives 20 dealt and
                            // 20 blocked.
                            var blockedDamage = BlockDamage(applicableDamage, self.EffectValue);

                            // Absorbed accumulates across hits. The first block adds the
                            // component, and later blocks add to its value. For example, 80
                            // already absorbed plus 20 blocked gives 100.
                            self.ReplaceAbsorbed(self.hasAbsorbed ? self.Absorbed + blockedDamage : blockedDamage);

                            // Marks the attack linked to the initiator as blocked, if there is
                            // one; see CancelAttackOfInitiator.
                            CancelAttackOfInitiator(initiator);

                            // When the attacker carries an IceDot, a FrostAmplify effect is
                            // created with the barrier's target and the attacker as arguments, in
                            // addition to the buildup below.
                            if (applicableDamage.Producer.HasStatusOfKind(EffectKind.IceDot))
                            {
                                CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.FrostAmplify), self.Target,
                                    applicableDamage.Producer, true);
                            }

                            // Each blocked physical hit creates a FreezeBuildupGainer with the
                            // same arguments as the FrostAmplify, with its effect value replaced
                            // by 15 right after creation.
                            CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer),
                                self.Target, applicableDamage.Producer, true).ReplaceEffectValue(15);

                            // The check runs after each blocked hit. With MaxAbsorbed 100, the
                            // running total of 100 from the example above reaches it on that hit.
                            if (self.Absorbed >= self.MaxAbsorbed)
                            {
                                DestroyBlockFx(self);
                                self.isUnapplied = true;
                                // The break skips the processed.Add below. The hit that broke the
                                // barrier is therefore absent from the returned list, even though
                                // its damage was reduced.
                                break;
                            }
                        }

                        // Records the barrier's effect id paired with the damage affection's link
                        // id, one entry per damage handled.
                        processed.Add(ProcessedEffectExtensions.AsProcessed(self.EffectId, applicableDamage.effectLink.Id));
                    }
                    return processed;
                },
            });

            // An empty buildup status from StatusBuilder, given the FreezeBuildup kind, negative
            // category and ice element. The gainer below names this as the status it builds.
            repo.AddImprint(EffectTypeId.FreezeBuildupStatus, StatusBuilder.EmptyBuildupStatus()
                .With(x => x.Kind = EffectKind.FreezeBuildup).With(x => x.Category = EffectCategory.Negative)
                .With(x => x.Element = Element.Ice));

            // The gainer that every spell in this file creates for buildup. It is built with
            // FreezeBuildupStatus as its status and FreezeApplier as its effect list.
            // StatusBuilder interprets the numeric arguments, which are passed as they stand.
            repo.AddImprint(EffectTypeId.FreezeBuildupGainer, StatusBuilder.StatusBuildupGainer(EffectTypeId.FreezeBuildupStatus,
                    EffectParams.FromIdAsList(EffectTypeId.FreezeApplier), 100f, 3f, 10f, 1f, 1f)
                .With(x => x.Kind = EffectKind.FreezeBuildup).With(x => x.Category = EffectCategory.Negative)
                .With(x => x.Element = Element.Ice));

            // The Freeze status itself. Its target is set from outside by FreezeApplier, and the
            // frozen visual plays while it is applied.
            repo.AddImprint(EffectTypeId.Freeze, new EffectImprint(EffectKind.Freeze)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                FxPrefabPath = "Visuals/Fx/Frozen/Frozen",
                FxIgnoresNailedPoint = true, 
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Two separate affections are created on the same producer and target: one
                    // flagged isStun and one flagged isAnimationStop.
                    CreateAffectionEntity.AsAffectionOf(self).AddProducer(self.Producer).AddTarget(self.Target).With(x => x.isStun = true);
                    CreateAffectionEntity.AsAffectionOf(self).AddProducer(self.Producer).AddTarget(self.Target).
                        With(x => x.isAnimationStop = true);

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // Applied through the buildup gainer. It has a Duration of 5 and, when it runs, puts a
            // Freeze status on its own target.
            repo.AddImprint(EffectTypeId.FreezeApplier, new EffectImprint(EffectKind.Freeze)
            {
                Targeting = EffectTargeting.SetsExternally,
                Duration = 5,
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // TimeLeft and Duration are both set to self.Duration, so the new Freeze
                    // status starts with its whole 5 remaining.
                    StatusBuilder.ApplyStatus(EffectTypeId.Freeze, self.Target, self)
                        .ReplaceTimeLeft(self.Duration).ReplaceDuration(self.Duration);

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // On-hit reapply of an IceBreak status built from ChangeResistIce. StatusBuilder
            // interprets the numeric arguments.
            repo.AddImprint(EffectTypeId.IceBreakOnHit, StatusBuilder.StatusReapplyOnHit(EffectKind.IceBreak,
                EffectTypeId.ChangeResistIce, Element.Ice, 5, -0.25f, 0));

            // A positive effect that lowers freeze buildup on its target by EffectValue (20),
            // clamping each buildup at zero.
            repo.AddImprint(EffectTypeId.FreezeBuildupDecrease, new EffectImprint(EffectKind.FreezeBuildupDecrease)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Ice,
                EffectValue = 20,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // ToList takes a snapshot before ReplaceBuildup runs, so changing a status's
                    // buildup inside the loop does not alter the sequence being walked.
                    foreach (var buildupToCheck in self.Target.ActiveBuildupStatuses().ToList())
                    {
                        // A status matches if any one of three tests holds: it comes from either
                        // freeze prototype, or it has the FreezeBuildup kind. A status that meets
                        // several tests is still reduced only once.
                        if (buildupToCheck.Prototype == EffectTypeId.FreezeBuildupStatus ||
                            buildupToCheck.Kind == EffectKind.FreezeBuildup ||
                            buildupToCheck.Prototype == EffectTypeId.FreezeBuildupGainer)
                        {
                            // Example: buildup 15 minus 20 gives -5, which ZeroIfNegative turns
                            // into 0; buildup 50 becomes 30.
                            buildupToCheck.ReplaceBuildup((buildupToCheck.Buildup - self.EffectValue).ZeroIfNegative());
                        }
                    }
                    

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
            // Ice damage that does anything only when its target is the player. For any other
            // target it does nothing but still reports itself as processed.
            repo.AddImprint(EffectTypeId.FreezeBuildupDamagePlayerOnly, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                EffectValue = 50,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // This compares against the entity returned by Player.Get at the moment the
                    // effect runs.
                    if (self.Target == Player.Get)
                    {
                        // The damage is the flat EffectValue of 50, with no spell power scaling,
                        // and it is flagged as effect damage.
                        CreateAffectionEntity.AsAffectionOf(self).AddProducer(self.Producer).AddTarget(self.Target)
                       .AddDamageDealt(self.EffectValue).ReplaceElement(Element.Ice).With(x=>x.isEffectDamage = true);

                       // A flat buildup amount, written onto the gainer after it is created.
                       var freezeBuildup = 40;

                    // Unlike FreezeBuildupDamage, no BuildupDescription is set here. Only the
                    // effect value is replaced, with 40.
                    CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer), self.Producer,
                            self.Target, true).ReplaceEffectValue(freezeBuildup);
                    }

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // A frost blast. The damage dealt comes from SecondaryValue (88), while the freeze
            // buildup comes from EffectValue (35). Neither value is scaled.
            repo.AddImprint(EffectTypeId.FreezeBuildupDamage, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                EffectValue = 35,
                SecondaryValue = 88,
                FxPrefabPath = "Visuals/Fx/Blast/Blast_Frost",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Damage uses SecondaryValue, so changing EffectValue on this imprint alters
                    // only the buildup.
                    CreateAffectionEntity.AsAffectionOf(self).AddProducer(self.Producer).AddTarget(self.Target)
                        .AddDamageDealt(self.SecondaryValue).ReplaceElement(Element.Ice).With(x => x.isEffectDamage = true);

                    // The same number feeds the gainer's Value and its InitialBuildup. Max is 100,
                    // as for the other gainers in this file.
                    float freezeBuildup = self.EffectValue;

                    CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer)
                        .With(x => x.Effect.Value = freezeBuildup).With(
                            x => x.Buildup = new BuildupDescription() { InitialBuildup = freezeBuildup, Max = 100 })
                            ,
                        self.Producer, self.Target, true);

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // Tier 1 comet: base damage 150 in area 20. It consumes an existing IceDot on the
            // target for bonus damage, then adds buildup of 20 scaled. Tiers 2 and 3 change only
            // the numbers.
            repo.AddImprint(EffectTypeId.CircleOfIce, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Ice,
                EffectValue = 150,
                SecondaryValue = 6,
                Aoe = 20,
                FxPrefabPath = "Visuals/Fx/FrostComet/FrostComet_Puff",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Start from the raw EffectValue; the bonus from the IceDot is added before
                    // scaling.
                    float value = self.EffectValue;

                    // Status returns null when the target has no IceDot, and then the bonus is
                    // skipped.
                    var existingFrostDot = self.Target.Status(EffectKind.IceDot);

                    if (existingFrostDot != null)
                    {
                        // Bonus = the dot's EffectValue × SecondaryValue. Example for tier 1: a
                        // dot of 10 gives 150 + 10 × 6 = 210, before scaling.
                        value += existingFrostDot.EffectValue * self.SecondaryValue;
                        // The dot is marked unapplied, so one cast of this spell uses up the dot
                        // for its bonus.
                        existingFrostDot.isUnapplied = true;
                    }

                    // Spell power scales the whole sum, dot bonus included, not just the base 150.
                    CreateAffectionEntity.AsAffectionOf(self).AddProducer(self.Producer).AddTarget(self.Target)
                        .AddDamageDealt(value.ScaledBySpellPower(self)).ReplaceElement(Element.Ice).With(x => x.isEffectDamage = true);

                    // Tier 1 buildup base is 20; tiers 2 and 3 use 25 and 35, each scaled the same
                    // way.
                    float freezeBuildup = 20f.ScaledBySpellPower(self);

                    CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer)
                        .With(x => x.Effect.Value = freezeBuildup).With(
                            x => x.Buildup = new BuildupDescription() { InitialBuildup = freezeBuildup, Max = 100 })
                            ,
                        self.Producer, self.Target, true);

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
            
            // Tier 2 comet: EffectValue 250 and dot multiplier 7, with buildup base 25.
            repo.AddImprint(EffectTypeId.CircleOfIce2, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Ice,
                EffectValue = 250,
                SecondaryValue = 7,
                Aoe = 20,
                FxPrefabPath = "Visuals/Fx/FrostComet/FrostComet_Puff",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    float value = self.EffectValue;

                    var existingFrostDot = self.Target.Status(EffectKind.IceDot);

                    if (existingFrostDot != null)
                    {
                        value += existingFrostDot.EffectValue * self.SecondaryValue;
                        existingFrostDot.isUnapplied = true;
                    }

                    CreateAffectionEntity.AsAffectionOf(self).AddProducer(self.Producer).AddTarget(self.Target)
                        .AddDamageDealt(value.ScaledBySpellPower(self)).ReplaceElement(Element.Ice).With(x => x.isEffectDamage = true);

                    float freezeBuildup = 25f.ScaledBySpellPower(self);

                    CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer)
                        .With(x => x.Effect.Value = freezeBuildup).With(
                            x => x.Buildup = new BuildupDescription() { InitialBuildup = freezeBuildup, Max = 100 })
                            ,
                        self.Producer, self.Target, true);

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
            
            // Tier 3 comet: EffectValue 350 and dot multiplier 9, with buildup base 35.
            repo.AddImprint(EffectTypeId.CircleOfIce3, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Ice,
                EffectValue = 350,
                SecondaryValue = 9,
                Aoe = 20,
                FxPrefabPath = "Visuals/Fx/FrostComet/FrostComet_Puff",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    float value = self.EffectValue;

                    var existingFrostDot = self.Target.Status(EffectKind.IceDot);

                    if (existingFrostDot != null)
                    {
                        value += existingFrostDot.EffectValue * self.SecondaryValue;
                        existingFrostDot.isUnapplied = true;
                    }

                    CreateAffectionEntity.AsAffectionOf(self).AddProducer(self.Producer).AddTarget(self.Target)
                        .AddDamageDealt(value.ScaledBySpellPower(self)).ReplaceElement(Element.Ice).With(x => x.isEffectDamage = true);

                    float freezeBuildup = 35f.ScaledBySpellPower(self);

                    CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer)
                        .With(x => x.Effect.Value = freezeBuildup).With(
                            x => x.Buildup = new BuildupDescription() { InitialBuildup = freezeBuildup, Max = 100 })
                            ,
                        self.Producer, self.Target, true);

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
            
            // A steam cloud whose emitted effects come from its prefab unchanged. It
            // self-destructs after EffectValue (50), passed as the fuse time.
            repo.AddImprint(EffectTypeId.IceFog, new EffectImprint(EffectKind.ResistBreak)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Ice,
                EffectValue = 50,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // This variant spawns at Hero.WorldPosition, not at the effect's own position
                    // as the weak variants below do.
                    var steam = Assets.CodeBase.Infrastructure.Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/fire/FH_FrozenSteam"),
                        Hero.WorldPosition, Quaternion.identity);

                    // The steam's EmitEffects gets the caster as producer, so its emitted effects
                    // are credited to the caster.
                    steam.GetComponentInChildren<EmitEffects>().SetProducer(self.Producer);
                    // The self-destruct component is enabled here and given its fuse, so its
                    // lifetime comes from this imprint's number.
                    steam.GetComponentInChildren<SelfDestructAnimated>().With(x => x.enabled = true).SetFuseTime(self.EffectValue);

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // The weak fog: the same cloud spawned at self.WorldPosition, with its first emitted
            // effect swapped for ElementalBreakWeakReapply and a fuse of 15.
            repo.AddImprint(EffectTypeId.IceFogWeak, new EffectImprint(EffectKind.ResistBreak)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Ice,
                EffectValue = 15,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var steam = Assets.CodeBase.Infrastructure.Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/fire/FH_FrozenSteam"),
                        self.WorldPosition, Quaternion.identity);

                    // Only index 0 of EffectsToEmit is rewritten, so the prefab must define at
                    // least one entry; any further entries are left as they are.
                    steam.GetComponentInChildren<EmitEffects>().With(x =>
                        x.EffectsToEmit[0].Effect.EffectTypeId = EffectTypeId.ElementalBreakWeakReapply).SetProducer(self.Producer);
                    steam.GetComponentInChildren<SelfDestructAnimated>().With(x => x.enabled = true).SetFuseTime(self.EffectValue);

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
            
            // Weak fog tier 2: identical steps with a fuse of 25.
            repo.AddImprint(EffectTypeId.IceFogWeak2, new EffectImprint(EffectKind.ResistBreak)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Ice,
                EffectValue = 25,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var steam = Assets.CodeBase.Infrastructure.Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/fire/FH_FrozenSteam"),
                        self.WorldPosition, Quaternion.identity);

                    steam.GetComponentInChildren<EmitEffects>().With(x =>
                        x.EffectsToEmit[0].Effect.EffectTypeId = EffectTypeId.ElementalBreakWeakReapply).SetProducer(self.Producer);
                    steam.GetComponentInChildren<SelfDestructAnimated>().With(x => x.enabled = true).SetFuseTime(self.EffectValue);

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
            
            // Weak fog tier 3: identical steps with a fuse of 35.
            repo.AddImprint(EffectTypeId.IceFogWeak3, new EffectImprint(EffectKind.ResistBreak)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Ice,
                EffectValue = 35,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var steam = Assets.CodeBase.Infrastructure.Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/fire/FH_FrozenSteam"),
                        self.WorldPosition, Quaternion.identity);

                    steam.GetComponentInChildren<EmitEffects>().With(x =>
                        x.EffectsToEmit[0].Effect.EffectTypeId = EffectTypeId.ElementalBreakWeakReapply).SetProducer(self.Producer);
                    steam.GetComponentInChildren<SelfDestructAnimated>().With(x => x.enabled = true).SetFuseTime(self.EffectValue);

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // Tier 1 orb, which lasts Duration (10) and carries three effects: damage 25, frost
            // amplify 1 and buildup base 5, all scaled. Unlike the geysers, none of these entries
            // sets an Aoe value.
            repo.AddImprint(EffectTypeId.IceOrb, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                EffectValue = 25,
                SecondaryValue = 1,
                Duration = 10,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var orb = Assets.CodeBase.Infrastructure.Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Visuals/Fx/SpikeIceReflect/IceAffectingOrb"),
                        self.WorldPosition, Quaternion.identity);

                    // The orb's AffectingOrb holds the list of effects the orb applies.
                    AffectingOrb affectingOrb = orb.GetComponentInChildren<AffectingOrb>();

                    affectingOrb.SetProducer(self.Producer);

                    // The fuse is set before the ISelfDestruct component is enabled, so Duration
                    // 10 for tier 1 (11 and 13 for the other tiers) is in place when it starts.
                    orb.GetComponent<ISelfDestruct>()
                        .With(x => x.SetFuseTime(self.Duration)).With(x => x.enabled = true);

                    // The same guard as for the geyser: an existing non-empty list from the prefab
                    // is kept and added to.
                    if (affectingOrb.Effects.IsNullOrEmpty())
                    {
                        affectingOrb.Effects = new System.Collections.Generic.List<EffectDescription>();
                    }

                    // Damage is EffectValue scaled by spell power, with the element forced to Ice.
                    affectingOrb.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage).With(
                        x => x.Effect.Element = Element.Ice).With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));

                    // Both the amplification and the value take the scaled SecondaryValue, which
                    // is 1 for tier 1.
                    affectingOrb.Effects.Add(
                        EffectDescription.FromId(EffectTypeId.FrostAmplify).With(x =>
                                    x.Effect.ValueAmplification = self.SecondaryValue.ScaledBySpellPower(self)).With(x =>
                                    x.Effect.Value = self.SecondaryValue.ScaledBySpellPower(self)));

                    // Tier 1 buildup base 5; tiers 2 and 3 use 6 and 7.
                    float buildupValue = 5f.ScaledBySpellPower(self);

                    affectingOrb.Effects.Add(
                        EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer).With(x => x.Effect.Element = Element.Ice).With(
                            x => x.Buildup = new BuildupDescription() { InitialBuildup = buildupValue, Max = 100 }).With(x => x.Effect.Value = buildupValue));

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // Tier 2 orb: damage 30, amplify 2, lifetime 11, buildup base 6.
            repo.AddImprint(EffectTypeId.IceOrb2, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                EffectValue = 30,
                SecondaryValue = 2,
                Duration = 11,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var orb = Assets.CodeBase.Infrastructure.Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Visuals/Fx/SpikeIceReflect/IceAffectingOrb"),
                        self.WorldPosition, Quaternion.identity);

                    AffectingOrb affectingOrb = orb.GetComponentInChildren<AffectingOrb>();

                    affectingOrb.SetProducer(self.Producer);

                    orb.GetComponent<ISelfDestruct>()
                        .With(x => x.SetFuseTime(self.Duration)).With(x => x.enabled = true);

                    if (affectingOrb.Effects.IsNullOrEmpty())
                    {
                        affectingOrb.Effects = new System.Collections.Generic.List<EffectDescription>();
                    }

                    affectingOrb.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage).With(
                        x => x.Effect.Element = Element.Ice).With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));

                    affectingOrb.Effects.Add(
                        EffectDescription.FromId(EffectTypeId.FrostAmplify).With(x =>
                                    x.Effect.ValueAmplification = self.SecondaryValue.ScaledBySpellPower(self)).With(x =>
                                    x.Effect.Value = self.SecondaryValue.ScaledBySpellPower(self)));

                    float buildupValue = 6f.ScaledBySpellPower(self);

                    affectingOrb.Effects.Add(
                        EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer).With(x => x.Effect.Element = Element.Ice).With(
                            x => x.Buildup = new BuildupDescription() { InitialBuildup = buildupValue, Max = 100 }).With(x => x.Effect.Value = buildupValue));

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // Tier 3 orb: damage 35, amplify 3, lifetime 13, buildup base 7.
            repo.AddImprint(EffectTypeId.IceOrb3, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                EffectValue = 35,
                SecondaryValue = 3,
                Duration = 13,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var orb = Assets.CodeBase.Infrastructure.Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Visuals/Fx/SpikeIceReflect/IceAffectingOrb"),
                        self.WorldPosition, Quaternion.identity);

                    AffectingOrb affectingOrb = orb.GetComponentInChildren<AffectingOrb>();

                    affectingOrb.SetProducer(self.Producer);

                    orb.GetComponent<ISelfDestruct>()
                        .With(x => x.SetFuseTime(self.Duration)).With(x => x.enabled = true);

                    if (affectingOrb.Effects.IsNullOrEmpty())
                    {
                        affectingOrb.Effects = new System.Collections.Generic.List<EffectDescription>();
                    }

                    affectingOrb.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage).With(
                        x => x.Effect.Element = Element.Ice).With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));

                    affectingOrb.Effects.Add(
                        EffectDescription.FromId(EffectTypeId.FrostAmplify).With(x =>
                                    x.Effect.ValueAmplification = self.SecondaryValue.ScaledBySpellPower(self)).With(x =>
                                    x.Effect.Value = self.SecondaryValue.ScaledBySpellPower(self)));

                    float buildupValue = 7f.ScaledBySpellPower(self);

                    affectingOrb.Effects.Add(
                        EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer).With(x => x.Effect.Element = Element.Ice).With(
                            x => x.Buildup = new BuildupDescription() { InitialBuildup = buildupValue, Max = 100 }).With(x => x.Effect.Value = buildupValue));

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // A passive watcher. Each qualifying fast strike by its own producer on an IceDot
            // target has a chance to set off an ice blast at the struck point.
            repo.AddImprint(EffectTypeId.IceBlastOnFrost, new EffectImprint(EffectKind.IceDotObserver)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Ice,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                {
                    // All must hold: the initiator has the same producer as this watcher, it has
                    // an origin and that origin is FastStrike, and its target currently carries
                    // IceDot.
                    return initiator.Producer == self.Producer && initiator.hasOrigin &&
                        initiator.Origin == DamageOrigin.FastStrike && initiator.Target.HasStatusOfKind(
                            EffectKind.IceDot);
                },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Random.Range with float arguments includes both ends, so this passes for
                    // rolls from 0 to 0.07, roughly a 7% chance per qualifying hit.
                    if (Random.Range(0f, 1f) <= 0.07f)
                    {
                        // The blast's EffectValue is replaced with 3 × the player's
                        // CalculateDamage(), which overrides the imprint's 30. IceBlastNonVibrance
                        // then passes this through ScaledBySpellPower.
                        CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.IceBlastNonVibrance), self.Producer,
                            initiator.WorldPosition, true, 0).ReplaceEffectValue(3f * Player.Get.CalculateDamage());
                    }

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // An area ice blast (Aoe 50) that deals scaled EffectValue as effect damage and shows
            // a frost blast fx at its position.
            repo.AddImprint(EffectTypeId.IceBlastNonVibrance, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Ice,
                EffectValue = 30,
                Aoe = 50,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => { return self.isInitiator; },
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // EffectValue here is whatever the creator left on the entity. When created by
                    // IceBlastOnFrost it is the replaced value, not 30.
                    CreateAffectionEntity.AsAffectionOf(self).AddProducer(self.Producer).AddTarget(self.Target)
                        .AddDamageDealt(self.EffectValue.ScaledBySpellPower(self)).ReplaceElement(Element.Ice).With(x => x.isEffectDamage = true);

                    // The fx is spawned separately from the damage, at the effect's own world
                    // position.
                    CreateEntity.AsEffectFx("Visuals/Fx/Blast/Blast_Frost", self.WorldPosition);

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
        }

        /// <summary>
        /// Reduces one damage affection by a fraction and records how much was removed. It returns
        /// the blocked amount so the barrier can add it to Absorbed.
        /// </summary>
        private static float BlockDamage(AffectionEntity blockableDamage, float blockValue)
        {
            // Read before any Replace call, since DamageDealt is overwritten below.
            float dealtDamage = blockableDamage.DamageDealt;

            // What gets through is dealt × (1 − blockValue), clamped at zero. With blockValue 0.5
            // and 40 dealt, that is 20. Any blockValue above 1 clamps the result to 0, so
            // everything is blocked.
            float damage = (dealtDamage * (1 - blockValue)).ZeroIfNegative();

            // Blocked is computed from the clamped value, so blocked + damage always equals the
            // original dealt amount.
            float blocked = dealtDamage - damage;

            // Blocked is written onto the damage affection itself, replacing any earlier value
            // rather than adding to it.
            blockableDamage.ReplaceBlocked(blocked);

            blockableDamage.ReplaceDamageDealt(damage);

            // The IceBarrier callback adds this return value to the barrier's Absorbed total.
            return blocked;
        }

        /// <summary>
        /// Marks the attack entity linked to an effect as blocked. If the effect has no attack
        /// link, nothing happens.
        /// </summary>
        private static void CancelAttackOfInitiator(EffectEntity initiatorEffect)
        {
            if (initiatorEffect.hasAttackLink)
            {
                // The attack is looked up by id in the attack context. The null-conditional skips
                // the flag when no entity has that id.
                StaticCleaners.AttackContext().GetEntityWithId(initiatorEffect.attackLink.Id)?.With(a=>a.isBlocked = true);
            }
        }

        /// <summary>
        /// Breaks the barrier's visual when the barrier is exhausted, by crushing its
        /// CrushableBarrier and then destroying the fx entity.
        /// </summary>
        private static void DestroyBlockFx(EffectEntity effectEntity)
        {
             // The fx entity is found through the effect's FxLink in the game context.
             var fxEntity = StaticCleaners.GameContext().GetEntityWithFxId(effectEntity.FxLink);

            // Unity's bool conversion on the component is false when the fx object has no
            // CrushableBarrier. In that case neither Crush nor Destroy runs and the fx entity
            // remains.
            var gameObject = fxEntity.GameObj.GetComponent<CrushableBarrier>();
            if (gameObject)
            {
                // Crush runs before the entity is destroyed, so the component is still reachable
                // when it is called.
                gameObject.Crush();
                fxEntity.Destroy();
            }
        }
    }
}
