/*
 * Registers the fire-element effect imprints in an EffectRepository. Each imprint pairs fixed
 * numbers (category, element, base EffectValue, SecondaryValue, area) with a
 * PrerequisitesSatisfied predicate and an Affect delegate, which runs when an effect entity built
 * from the imprint is processed. Many Affect delegates spawn a prefab and load a component on it
 * with child effect descriptions and the caster as producer; others create affection entities that
 * carry damage straight to a target, or spawn further effect entities. Several imprints feed each
 * other: FireballOnAttack starts Fireball, RadialBlastWaveOnHit starts RadialBlastWave,
 * FireExplosion2 and FireExplosion3 start FireExplosion, and the Meteor tiers attach
 * DamageConsumingBurn. The multi-hit tiers schedule their spawns through Delay.WithCoroutineFor,
 * so those spawns happen after Affect has already returned its processed id.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics;
using static Assets.CodeBase.Gameplay.Player;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Components;
using Assets.Entitas;
using CodeBase.Gameplay;
using CodeBase.Gameplay.BehaviourModules.Objects.Barriers;
using CodeBase.Gameplay.BehaviourModules.Objects.FireSwirl;
using CodeBase.Gameplay.Common.Behaviours;
using CodeBase.Gameplay.EffectProcessing;
using CodeBase.StaticData.Repositories.Effects;
using Common;
using Common.Extensions;
using Gameplay.BehaviourModules.Objects;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;

namespace Assets.CodeBase.StaticData.Repositories.Effects
{
    /// <summary>
    /// Static holder with a single entry point and no fields, so everything it defines lives in the
    /// repository passed to AddTo; calling AddTo twice on one repository hands every id to
    /// AddImprint a second time.
    /// </summary>
    public static class FireSpells
    {
        /// <summary>
        /// Adds the imprints one after another. The Affect lambdas run when an effect is processed,
        /// not during AddTo, so the repo.ImprintFor(Fireball) lookup inside FireballOnAttack does
        /// not need Fireball to be registered first; the lambda captures repo for that later
        /// lookup.
        /// </summary>
        public static void AddTo(EffectRepository repo)
        {
            // Passive on-hit trigger: it only reacts when the hitting effect came from the same
            // producer as this effect and carries the FastStrike origin, so strong strikes and
            // other producers' hits never reach Affect.
            repo.AddImprint(EffectTypeId.FireballOnAttack, new EffectImprint(EffectKind.OnHitEffect)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.Producer,
                Element = Element.Meta,

                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                    initiator.Producer == self.Producer &&
                    initiator.hasOrigin &&
                    initiator.Origin == DamageOrigin.FastStrike,
                
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The && short-circuits, so the target's substance is read only when Roll(.5f)
                    // passes; a hit that fails either check still returns the processed id below
                    // and spawns nothing.
                    if (StaticCleaners.Roll(.5f) && initiator.Target.Substance.Is(Substance.Organic))
                    {
                        // Builds a Fireball effect from the imprint registered under that id,
                        // owned by this effect's producer and placed at the hit position, so the
                        // comet falls where the strike landed.
                        CreateEffectEntity.AsEffect(
                            repo.ImprintFor(EffectTypeId.Fireball), self.Producer, null, true, initiator.WorldPosition);    
                    }

                    // Marks only this trigger as processed; the Fireball entity created above is
                    // processed on its own.
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // First Fireball tier: one comet. Targeting is SetsExternally and
            // AffectingWithoutTarget is set, so the effect needs a world position but no target,
            // and it acts only on the initiator entity itself.
            repo.AddImprint(EffectTypeId.Fireball, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 90,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) => {

                    // The comet prefab is spawned at the floor point nearest to the effect's
                    // position, and the ApplyEffectOnEvent found in its children is the component
                    // that later applies the two descriptions added below.
                    var instantiate =
                        Injected.Instantiate(
                                ResourceManager.Get<GameObject>("Visuals/Fx/SlowFireComets/FastFireComet"),
                                self.WorldPosition.NearestFloorPosition(), Quaternion.identity)
                            .GetComponentInChildren<ApplyEffectOnEvent>();
                    
                    // Assigning the producer passes ownership of the damage to the caster, so
                    // whatever the comet applies is credited to the caster rather than to the
                    // comet.
                    instantiate.SetProducer(self.Producer);
                    
                    // Appends to the prefab's Effects list as-is; GroundBlast is the only imprint
                    // in this class that replaces a null or empty list first. Damage covers an
                    // area of 120 and uses the base value scaled by spell power, so 90 at a
                    // scaling of 1.5 becomes 135.
                    instantiate.Effects.Add(
                        EffectDescription.FromId(EffectTypeId.Damage).With(x => x.Effect.Aoe = 120)
                            .With(x => x.Effect.Element = Element.Fire)
                            .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));
                    
                    // The BurnAmplify child gets a fixed base of 3 that is scaled by the same
                    // spell power, so with a scaling of 2 it carries 6, hitting the same area of
                    // 120 as the damage.
                    instantiate.Effects.Add(
                        EffectDescription.FromId(EffectTypeId.BurnAmplify).With(x => x.Effect.Aoe = 120)
                            .With(x => x.Effect.Element = Element.Fire)
                            .With(x => x.Effect.Value = 3f.ScaledBySpellPower(self)));
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Second Fireball tier: same comet and children as Fireball, repeated twice with a
            // half-second gap.
            repo.AddImprint(EffectTypeId.Fireball2, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 90,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) => {
                    // Producer, value and position are copied into locals so that the delayed
                    // callbacks use what self held when Affect ran; ScaledBySpellPower(self)
                    // inside the callback still reads self at the moment each comet spawns.
                    var selfProducer = self.Producer;
                    var selfEffectValue = self.EffectValue;
                    var selfWorldPosition = self.WorldPosition;

                    // Two iterations: the first comet is scheduled at 0 s, the second at 0.5 s.
                    for (var i = 0; i < 2; i++)
                    {
                        // A for loop shares one i across all iterations, so a closure reading i
                        // would see its final value 2; the per-iteration copy keeps 0 and 1 apart
                        // for the offset test below.
                        var counter = i;
                        // The delay is computed outside the callback from i, giving 0 s and 0.5 s,
                        // while everything inside runs only when the coroutine fires.
                        Delay.WithCoroutineFor(i * .5f, () =>
                        {
                            // The random X offset in the range -1 to 1 is tied to the condition
                            // counter > 0, so the first comet lands on the nearest floor point and
                            // the later one is shifted sideways; Random.Range is evaluated when
                            // the callback runs.
                            var instantiate =
                                Injected.Instantiate(
                                        ResourceManager.Get<GameObject>("Visuals/Fx/SlowFireComets/FastFireComet"),
                                        selfWorldPosition.NearestFloorPosition()
                                            .Do(x => x.AddX(Random.Range(-1f, 1f)), counter > 0),
                                        Quaternion.identity)
                                    .GetComponentInChildren<ApplyEffectOnEvent>();
                    
                            // Uses the captured producer, so every delayed comet is owned by the
                            // caster that cast the spell, even though the spawn happens after
                            // Affect has returned.
                            instantiate.SetProducer(selfProducer);
                    
                            // Same 120-area fire damage as the single Fireball, built from the
                            // captured base value of 90 before spell-power scaling.
                            instantiate.Effects.Add(
                                EffectDescription.FromId(EffectTypeId.Damage).With(x => x.Effect.Aoe = 120)
                                    .With(x => x.Effect.Element = Element.Fire)
                                    .With(x => x.Effect.Value = selfEffectValue.ScaledBySpellPower(self)));
                    
                            // Each comet gets its own BurnAmplify of 3 scaled by spell power, so
                            // two comets deliver two separate amplifications.
                            instantiate.Effects.Add(
                                EffectDescription.FromId(EffectTypeId.BurnAmplify).With(x => x.Effect.Aoe = 120)
                                    .With(x => x.Effect.Element = Element.Fire)
                                    .With(x => x.Effect.Value = 3f.ScaledBySpellPower(self)));
                        });
                    }
                    
                    // Returned immediately, before either scheduled comet exists; processing does
                    // not wait for the coroutines.
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Third Fireball tier: base value 100 and three comets at 0 s, 0.5 s and 1 s, with the
            // second and third scattered by up to 1 on X.
            repo.AddImprint(EffectTypeId.Fireball3, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 100,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) => {
                    var selfProducer = self.Producer;
                    var selfEffectValue = self.EffectValue;
                    var selfWorldPosition = self.WorldPosition;

                    // Three iterations with the same counter copy and half-second steps as
                    // Fireball2.
                    for (var i = 0; i < 3; i++)
                    {
                        var counter = i;
                        Delay.WithCoroutineFor(i * .5f, () =>
                        {
                            var instantiate =
                                Injected.Instantiate(
                                        ResourceManager.Get<GameObject>("Visuals/Fx/SlowFireComets/FastFireComet"),
                                        selfWorldPosition.NearestFloorPosition()
                                            .Do(x => x.AddX(Random.Range(-1f, 1f)), counter > 0),
                                        Quaternion.identity)
                                    .GetComponentInChildren<ApplyEffectOnEvent>();
                    
                            instantiate.SetProducer(selfProducer);

                            instantiate.Effects.Add(
                                EffectDescription.FromId(EffectTypeId.Damage).With(x => x.Effect.Aoe = 120)
                                    .With(x => x.Effect.Element = Element.Fire)
                                    .With(x => x.Effect.Value = selfEffectValue.ScaledBySpellPower(self)));
                    
                            instantiate.Effects.Add(
                                EffectDescription.FromId(EffectTypeId.BurnAmplify).With(x => x.Effect.Aoe = 120)
                                    .With(x => x.Effect.Element = Element.Fire)
                                    .With(x => x.Effect.Value = 3f.ScaledBySpellPower(self)));
                        });
                    }
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // First Meteor tier. No Targeting is set here, unlike the Fireballs; the comet carries
            // a DamageConsumingBurn whose SecondaryValue of 3 multiplies any burn it consumes on
            // the target.
            repo.AddImprint(EffectTypeId.Meteor, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Fire,
                EffectValue = 100,
                SecondaryValue = 3,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) => {
                    
                    // Uses the heavier FireComet prefab, spawned at the floor point under the
                    // effect's position; its ApplyEffectOnEvent child applies the description set
                    // below.
                    var instantiate = Injected.Instantiate(
                            ResourceManager.Get<GameObject>("Visuals/Fx/FireComet/FireComet"),
                            self.WorldPosition.NearestFloorPosition(), Quaternion.identity)
                        .GetComponentInChildren<ApplyEffectOnEvent>();
                    
                    instantiate.SetProducer(self.Producer);

                    // The child's Value is this tier's damage already scaled by spell power, and
                    // its SecondaryValue overrides DamageConsumingBurn's own default of 1.5, so
                    // one imprint handles every Meteor tier with the tier's burn multiplier.
                    instantiate.Effects.Add(
                        EffectDescription.FromId(EffectTypeId.DamageConsumingBurn)
                            .With(x => x.Effect.Aoe = 120)
                            .With(x => x.Effect.Element = Element.Fire)
                            .With(x => x.Effect.SecondaryValue = self.SecondaryValue)
                            .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Second Meteor tier: a single comet like Meteor but with 150 base damage and a burn
            // multiplier of 5.
            repo.AddImprint(EffectTypeId.Meteor2, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Fire,
                EffectValue = 150,
                SecondaryValue = 5,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) => {
                    
                    var instantiate = Injected.Instantiate(
                            ResourceManager.Get<GameObject>("Visuals/Fx/FireComet/FireComet"),
                            self.WorldPosition.NearestFloorPosition(), Quaternion.identity)
                        .GetComponentInChildren<ApplyEffectOnEvent>();
                    
                    instantiate.SetProducer(self.Producer);

                    instantiate.Effects.Add(
                        EffectDescription.FromId(EffectTypeId.DamageConsumingBurn)
                            .With(x => x.Effect.Aoe = 120)
                            .With(x => x.Effect.Element = Element.Fire)
                            .With(x => x.Effect.SecondaryValue = self.SecondaryValue)
                            .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Third Meteor tier: 135 base damage and a burn multiplier of 8, delivered by two
            // comets one second apart, so each comet tries to consume a burn on its own.
            repo.AddImprint(EffectTypeId.Meteor3, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Fire,
                EffectValue = 135,
                SecondaryValue = 8,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) => {
                    // Locals are captured for the delayed callbacks, as in Fireball2; the
                    // secondary value is copied too because the child description reads it when
                    // each comet spawns.
                    var selfProducer = self.Producer;
                    var selfEffectValue = self.EffectValue;
                    var selfWorldPosition = self.WorldPosition;
                    var secondaryValue = self.SecondaryValue;

                    // Two iterations: comets at 0 s and 1 s.
                    for (var i = 0; i < 2; i++)
                    {
                        var counter = i;
                        // Uses a 1-second step rather than the half-second step of the Fireball
                        // tiers.
                        Delay.WithCoroutineFor(i * 1f, () =>
                        {
                            // Only the second comet gets the random X shift of -1 to 1; the first
                            // lands on the nearest floor point.
                            var instantiate = Injected.Instantiate(
                                    ResourceManager.Get<GameObject>("Visuals/Fx/FireComet/FireComet"),
                                    selfWorldPosition.NearestFloorPosition()
                                        .Do(x => x.AddX(Random.Range(-1f, 1f)), counter > 0),
                                    Quaternion.identity)
                                .GetComponentInChildren<ApplyEffectOnEvent>();
                    
                            instantiate.SetProducer(selfProducer);

                            instantiate.Effects.Add(
                                EffectDescription.FromId(EffectTypeId.DamageConsumingBurn)
                                    .With(x => x.Effect.Aoe = 120)
                                    .With(x => x.Effect.Element = Element.Fire)
                                    .With(x => x.Effect.SecondaryValue = secondaryValue)
                                    .With(x => x.Effect.Value = selfEffectValue.ScaledBySpellPower(self)));
                        });
                    }
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Consumes the target's burn to add damage. It is created by the Meteor comets, which
            // supply the Value and SecondaryValue; the defaults 1 and 1.5 apply only when nothing
            // overrides them.
            repo.AddImprint(EffectTypeId.DamageConsumingBurn, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 1,
                SecondaryValue = 1.5f,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) => {

                    // Starts from the value the Meteor already scaled by spell power; no further
                    // scaling is applied in this Affect.
                    var burnDamage = self.EffectValue;
                    // Looks up a FireDot status on the target; when there is none, the damage
                    // stays at the base value and no burn is touched.
                    var burn = self.Target.Status(EffectKind.FireDot, true);

                    // Worked example: Meteor at a scaling of 1 gives a value of 100 and a
                    // multiplier of 3; a burn holding 10 adds 30, for 130 total, and that burn is
                    // ended.
                    if (burn is not null)
                    {
                        // The burn's EffectValue is multiplied, not its remaining damage over
                        // time, so a freshly applied and an almost expired burn of equal value add
                        // the same amount.
                        burnDamage += burn.EffectValue * self.SecondaryValue;
                        // Flagging the burn as unapplied is what consumes it, so a second comet
                        // hitting the same target finds no burn and deals only its base damage.
                        burn.isUnapplied = true;
                    }
                    
                    // The global:: prefix is needed because inside the Assets.CodeBase namespace
                    // the bare name Gameplay binds to Assets.CodeBase.Gameplay first. The
                    // affection carries the summed damage to the target as fire effect damage,
                    // credited to the producer.
                    global::Gameplay.EffectProcessing.Affection.CreateAffectionEntity.AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddDamageDealt(burnDamage)
                        .ReplaceElement(Element.Fire)
                        .isEffectDamage = true;
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Single blast prefab whose Damage child covers an area of 300, the widest spread of
            // the spawned-damage imprints here, with the base of 100 scaled by spell power.
            repo.AddImprint(EffectTypeId.GroundBlast, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Fire,
                EffectValue = 100,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The blast is placed on the floor point nearest the effect's position, and
                    // its ApplyEffectOnEvent child delivers the damage.
                    var instantiate = Injected.Instantiate(
                            ResourceManager.Get<GameObject>("Visuals/Fx/FireSwirl/GroundBlast"),
                            self.WorldPosition.NearestFloorPosition(), Quaternion.identity)
                        .GetComponentInChildren<ApplyEffectOnEvent>();
                    
                    instantiate.SetProducer(self.Producer);
                    
                    // Guarantees a list before Add; when the prefab's list is empty, it is swapped
                    // for a new empty one, which changes nothing else.
                    if (instantiate.Effects.IsNullOrEmpty())
                    {
                        instantiate.Effects = new List<EffectDescription>();
                    }
                
                    // Only plain Damage is added here; unlike the comets, no BurnAmplify goes with
                    // it.
                    instantiate.Effects.Add(
                        EffectDescription.FromId(EffectTypeId.Damage).With(x => x.Effect.Aoe = 300)
                            .With(x => x.Effect.Element = Element.Fire)
                            .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // First FireSwirl tier. EffectValue is the number of blasts before scaling;
            // SecondaryValue is handed to CreateBlasts as its last argument.
            repo.AddImprint(EffectTypeId.FireSwirl, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Fire,
                EffectValue = 3,
                SecondaryValue = 50,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Spawned at the raw world position, not snapped to the floor. The blast count
                    // is the scaled value truncated by the int cast, so 3 at a scaling of 1.5
                    // gives 4.5 and becomes 4, and a scaling below 1 can drop it to 2 or fewer.
                    Injected
                        .Instantiate(
                            ResourceManager.Get<FireSwirl>("Visuals/Fx/FireSwirl/FireSwirl_Swirl"),
                            self.WorldPosition, Quaternion.identity)
                        .CreateBlasts((int)self.EffectValue.ScaledBySpellPower(self), 1, 1f,
                            self.SecondaryValue);
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Second FireSwirl tier: same call with a base count of 4 and a last argument of 50.
            repo.AddImprint(EffectTypeId.FireSwirl2, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Fire,
                EffectValue = 4,
                SecondaryValue = 50,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Base count 4 scaled and truncated, for example 4 at 1.3 gives 5.2 and then 5
                    // blasts.
                    Injected
                        .Instantiate(
                            ResourceManager.Get<FireSwirl>("Visuals/Fx/FireSwirl/FireSwirl_Swirl"),
                            self.WorldPosition, Quaternion.identity)
                        .CreateBlasts((int)self.EffectValue.ScaledBySpellPower(self), 1, 1f,
                            self.SecondaryValue);
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Third FireSwirl tier: the same count of 4 as FireSwirl2, with the last argument
            // raised to 60.
            repo.AddImprint(EffectTypeId.FireSwirl3, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Fire,
                EffectValue = 4,
                SecondaryValue = 60,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    Injected
                        .Instantiate(
                            ResourceManager.Get<FireSwirl>("Visuals/Fx/FireSwirl/FireSwirl_Swirl"),
                            self.WorldPosition, Quaternion.identity)
                        .CreateBlasts((int)self.EffectValue.ScaledBySpellPower(self), 1, 1f,
                            self.SecondaryValue);
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Explosion wave that hits players, enemies and other hittable objects alike;
            // RadialBlastWaveOnHit spawns it with its own EffectValue.
            repo.AddImprint(EffectTypeId.RadialBlastWave, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Fire,
                EffectValue = 100,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The explosion prefab is placed at the raw world position, and its root is
                    // kept in a variable because both the wave and the self-destruct timer hang
                    // off it.
                    var explosion = Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Visuals/Fx/BombExplosion/BombExplosion"),
                        self.WorldPosition, Quaternion.identity);
                    
                    // Passing true makes Unity also search inactive children, so the wave is found
                    // even if it starts disabled in the prefab.
                    var damagingWave =
                        explosion.GetComponentInChildren<ExplosionDamagingWave>(true);
                    
                    // The wave applies its Effect on behalf of this producer, so the damage is
                    // credited to whoever cast or triggered the blast.
                    damagingWave.SetProducer(self.Producer);
                    // Element comes from self rather than a fixed Fire, so an entity whose element
                    // was replaced after creation makes the wave deal that element instead.
                    damagingWave.Effect = EffectDescription.FromId(EffectTypeId.Damage)
                        .With(x => x.Effect.Element = self.Element)
                        .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self));
                    // The explosion root destroys itself 1.2 s after spawning, which caps how long
                    // the wave can keep damaging.
                    explosion.AddComponent<SelfDestruct>().SetFuseTime(1.2f);
                    
                    // Layer names are combined into one mask; only colliders on these three layers
                    // are given to the wave.
                    damagingWave.AffectedLayers = (LayerMask)LayersTools.Mask("PlayerHead", "Enemy", "Hittable");
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Player-only variant: a linear explosion prefab, DamageNonSelf instead of Damage, and
            // a mask of the PlayerHead layer alone.
            repo.AddImprint(EffectTypeId.RadialBlastWavePlayerOnly, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Fire,
                EffectValue = 100,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var explosion = Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Visuals/Fx/BombExplosion/BombExplosion_Linear"),
                        self.WorldPosition, Quaternion.identity);
                    
                    var damagingWave =
                        explosion.GetComponentInChildren<ExplosionDamagingWave>(true);
                    
                    damagingWave.SetProducer(self.Producer);
                    // DamageNonSelf replaces Damage here, while the mask below limits the wave to
                    // PlayerHead colliders.
                    damagingWave.Effect = EffectDescription.FromId(EffectTypeId.DamageNonSelf)
                        .With(x => x.Effect.Element = self.Element)
                        .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self));
                    explosion.AddComponent<SelfDestruct>().SetFuseTime(1.2f);
                    
                    // With only PlayerHead in the mask, enemies and other hittable objects inside
                    // the blast are untouched.
                    damagingWave.AffectedLayers = (LayerMask)LayersTools.Mask("PlayerHead");
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // On-hit chance to set off RadialBlastWave. The prerequisite requires the hitting
            // effect's producer to be this effect's target, so only strikes made by the bearer
            // count, and only fast or strong strikes.
            repo.AddImprint(EffectTypeId.RadialBlastWaveOnHit, 
                new EffectImprint(EffectKind.OnHitEffect)
            {
                Element = Element.Fire,
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 100,
                SecondaryValue = .05f,
                
                PrerequisitesSatisfied = (blockable, affections, initiator, initiatorAffections) =>
                    initiator.Producer == blockable.Target 
                    && initiator.hasOrigin 
                    && (initiator.Origin == DamageOrigin.FastStrike 
                        || initiator.Origin == DamageOrigin.StrongStrike),
                
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // A missing attack link, or an attack id with no entity in the attack context,
                    // both count as not parried, because the null-conditional yields null and null
                    // == true is false.
                    bool IsParried() =>
                        initiator.hasAttackLink
                        && StaticCleaners.AttackContext().GetEntityWithId(initiator.attackLink.Id)?.isParried == true;
                    
                    // Unity's float Random.Range includes both ends, so comparing against
                    // SecondaryValue 0.05 fires on about 5% of unparried hits; parried hits never
                    // roll.
                    if (!IsParried() && Random.Range(0f,1f) <= self.SecondaryValue)
                    {
                        // Starts RadialBlastWave at the hit position with this effect's producer
                        // and hands its EffectValue of 100 to the new effect, so the wave's damage
                        // is set by this on-hit imprint.
                        CreateEffectEntity.AsEffect(
                            EffectDescription.FromId(EffectTypeId.RadialBlastWave),
                            self.Producer, true, initiator.WorldPosition, self.EffectValue);
                    }
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Fire-element barrier on its target. EffectValue 0.5 is the fraction blocked from
            // each qualifying damage, Absorbed is the running total, and the barrier breaks once
            // that total reaches MaxAbsorbed.
            repo.AddImprint(EffectTypeId.ElementalBarrier, new EffectImprint(EffectKind.ElementShield)
            {
                Element = Element.Fire,
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                RemainsReadyAfterProcessed = true,

                Absorption = 10,
                EffectValue = .5f, 
                FxIgnoresNailedPoint = true,
                FxPrefabPath = "Visuals/Fx/Barrier/Barrier",
                
                PrerequisitesSatisfied = (block, affections, initiator, initiatorAffections) =>
                    block.hasTarget && block.Target != EmptyTarget.Instance &&
                    initiatorAffections.OnTarget.Any(affection =>
                        affection.hasDamageDealt && affection.Target == block.Target),
                
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Collects the initiator's damage affections that landed on the shielded
                    // target; damages on other targets pass the barrier untouched.
                    var damages = initiatorAffections.OnTarget
                        .Where(damage => damage.hasDamageDealt && damage.Target == self.Target);

                    // One processed entry is collected per damage examined, each linked to that
                    // damage's effect rather than one entry for the whole hit.
                    var processed = new List<ProcessedEffect>();
                    foreach (var damage in damages)
                    {
                        // Only Blood, Radiance, Fire, Ice and Poison damage is reduced; damage of
                        // any other element keeps its full amount but is still recorded as
                        // processed below.
                        if (damage.Element == Element.Blood || 
                            damage.Element == Element.Radiance ||
                            damage.Element == Element.Fire ||
                            damage.Element == Element.Ice ||
                            damage.Element == Element.Poison)
                        {
                            // Worked example: 30 damage at 0.5 leaves 15 and blocks 15, and 15 is
                            // added to the absorbed total.
                            var absorbed = BlockableDamage(damage, self.EffectValue);
                            
                            // Absorbed starts as a missing component, so the first block sets it
                            // directly and later blocks add to it; the total persists on the
                            // entity across hits.
                            self.ReplaceAbsorbed(self.hasAbsorbed ? self.Absorbed + absorbed : absorbed);
                            // Flags the linked attack as blocked for every elemental damage
                            // reduced, so one reduced damage is enough to mark the whole attack.
                            ZeroingDamageOnAffected(initiator);
                
                            // Compares the running total, so a large single hit can carry it past
                            // MaxAbsorbed; the block on that hit is not capped at the remaining
                            // capacity.
                            if (self.Absorbed >= self.MaxAbsorbed)
                            {
                                AbsorbGameObject(self);
                
                                // Marking the effect unapplied ends the barrier after its visual
                                // has been crushed.
                                self.isUnapplied = true;
                                
                                // Leaving the loop stops processing the remaining damages in this
                                // hit, so they are neither reduced nor added to the processed
                                // list, and neither is the damage that broke the barrier.
                                break;    
                            }
                        }
                        // Reached for non-elemental damages too, so they count as processed by the
                        // barrier without being changed.
                        processed.Add(self.EffectId.AsProcessed(damage.effectLink.Id));
                    }
                    return processed;

                    // Splits one damage into kept and blocked parts, writes both back onto the
                    // affection, and returns the blocked part for the absorbed total.
                    float BlockableDamage(AffectionEntity blockableDamage, float blockValue)
                    {
                        var damageDealt = blockableDamage.DamageDealt;
                        // ZeroIfNegative keeps a block fraction above 1 from producing negative
                        // damage: at 1.2, 30 damage gives a remaining 0 and a blocked 30.
                        var remaining = (damageDealt * (1f - blockValue)).ZeroIfNegative();
                        // Blocked is taken from the clamped remainder, so blocked plus remaining
                        // always equals the original damage.
                        var blocked = damageDealt - remaining;
                        blockableDamage.ReplaceBlocked(blocked);
                        blockableDamage.ReplaceDamageDealt(remaining);
                        return blocked;
                    }

                    // Despite what it does to damage in name, this only sets isBlocked on the
                    // attack linked to the initiator; the damage values themselves are changed in
                    // BlockableDamage.
                    void ZeroingDamageOnAffected(EffectEntity initiatorEffect)
                    {
                        if (initiatorEffect.hasAttackLink)
                        {
                            // An initiator without an attack link, or a link whose attack entity
                            // no longer exists, is skipped because of the null-conditional.
                            StaticCleaners.AttackContext()
                                .GetEntityWithId(initiatorEffect.attackLink.Id)?
                                .With(attack => attack.isBlocked = true);
                        }
                    }

                    // Breaks the barrier visual bound to this effect through its FxLink.
                    void AbsorbGameObject(EffectEntity effectEntity)
                    {
                        // The fx entity is found by the id stored in FxLink, the same barrier
                        // prefab named in FxPrefabPath.
                        var fxEntity = StaticCleaners.GameContext().GetEntityWithFxId(effectEntity.FxLink);
                        var barrier = fxEntity.GameObj.GetComponent<CrushableBarrier>();
                        // Unity's bool conversion treats a missing or destroyed component as
                        // false, so an fx object without a CrushableBarrier is left in place and
                        // its entity is not destroyed.
                        if (barrier)
                        {
                            // The crush runs before the fx entity is destroyed, so the barrier
                            // object can play its break while the entity is removed.
                            barrier.Crush();
                            fxEntity.Destroy();
                        }
                    }
                }
            });
            
            // Single fire slash used by the FireStrokesOnAttack enchants; a base of 28 is scaled
            // by spell power for every applier on the prefab.
            repo.AddImprint(EffectTypeId.FireStroke, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Fire,
                EffectValue = 28,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The slash spawns at the raw world position with a random Z rotation; Unity's
                    // int Random.Range excludes its upper end, so the angle ranges from -90 to 89
                    // degrees.
                    var attack = Injected.Instantiate(
                        ResourceManager.Get<GameObject>("Visuals/Fx/FireStrike/FireStroke"),
                        self.WorldPosition, Quaternion.Euler(0, 0, Random.Range(-90, 90)));

                    // The producer is set once on the multi-applier, then each inner applier is
                    // given its own effect list.
                    foreach (var eventApplier in attack.GetComponentInChildren<ApplyMultiEffectsOnEvent>()
                                 .With(x => x.SetProducer(self.Producer))
                                 .EffectOnEventAppliers)
                    {
                        // A new list on each iteration keeps appliers from sharing one list, so
                        // later changes to one applier's effects do not reach the others.
                        var effectsOnEvent = new List<EffectDescription>();
                        effectsOnEvent.Add(
                            EffectDescription.FromId(EffectTypeId.DamageNonSelf)
                                .With(x => x.Effect.Aoe = 35)
                                .With(x => x.Effect.Element = self.Element)
                                .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));
                        
                        // BurnAmplify is added with the defaults of its own imprint, not the
                        // scaled value of 3 the comets use.
                        effectsOnEvent.Add(EffectDescription.FromId(EffectTypeId.BurnAmplify));

                        eventApplier.Effects = effectsOnEvent;
                    }
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Weapon enchant: the FireStroke description it carries is applied on both fast and
            // strong attacks, and the weapon fx is shown on the hero's weapon.
            repo.AddImprint(EffectTypeId.FireStrokesOnAttack, new EffectImprint(EffectKind.OnAttackEffect)
            {
                Category = EffectCategory.Positive,
                Element = Element.Fire,
                FxPrefabPath = "Gameplay/Items/Weapons/Enchant/Enchant_Fire/Enchant_Fire",
                HeroWeaponFx = true,
                OnAttackEffect = new OnAttackEffectDescription
                {
                    EffectDescription = EffectDescription.FromId(EffectTypeId.FireStroke),
                    AppliesOnFast = true,
                    AppliesOnStrong = true
                },
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Nothing runs here apart from marking the effect processed; the attack
                    // behaviour comes from the OnAttackEffect data.
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Enchant variant whose FireStroke value follows the effect entity's EffectValue
            // instead of a fixed description.
            repo.AddImprint(EffectTypeId.FireStrokesOnAttack2, new EffectImprint(EffectKind.OnAttackEffect)
            {
                Category = EffectCategory.Positive,
                Element = Element.Fire,
                FxPrefabPath = "Gameplay/Items/Weapons/Enchant/Enchant_Fire/Enchant_Fire",
                HeroWeaponFx = true,
                EffectValue = 1,
                OnAttackEffect = new OnAttackEffectDescription
                {
                    EffectDescription = 
                        EffectDescription.FromId(EffectTypeId.FireStroke)
                            .With(x => x.Effect.Value = 1),
                    AppliesOnFast = true,
                    AppliesOnStrong = true
                },
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Copies the entity's current EffectValue into the carried FireStroke
                    // description each time Affect runs, so a value replaced on the entity after
                    // creation is used for the next stroke; with the default it stays 1.
                    self.OnAttackEffect.EffectDescription.Effect.Value = self.EffectValue;
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Status built by StatusBuilder that reapplies FireStrokesOnAttack, with 30, 0 and 0
            // passed through to the builder unchanged.
            repo.AddImprint(EffectTypeId.FireStrokesStatus, 
                StatusBuilder.StatusReapply(EffectKind.ApplyEffect, EffectTypeId.FireStrokesOnAttack, 30, 0, 0));
            
            // On-hit status of kind FireBreak that reapplies ChangeResistFire with the fire
            // element; 5, -0.25 and 0 go straight to StatusReapplyOnHit.
            repo.AddImprint(EffectTypeId.FireBreakOnHit, 
                StatusBuilder.StatusReapplyOnHit(EffectKind.FireBreak,
                    EffectTypeId.ChangeResistFire, Element.Fire, 5, -.25f, 0));
            
            // First FireStun tier: a half-scale stun prefab whose event deals scaled fire damage
            // and applies StunStatus with a value of 6 across an area of 150.
            repo.AddImprint(EffectTypeId.FireStun, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 80,
                SecondaryValue = 6,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) => 
                {
                    // The prefab is scaled to 0.5 before its ApplyEffectOnEvent is looked up, so
                    // the visual is resized even when no applier is found.
                    var instantiate = Injected
                        .Instantiate(
                            ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/fire/FH_FireStun"),
                            self.WorldPosition.NearestFloorPosition(), Quaternion.identity)
                        .With(x => x.transform.Scale(.5f))
                        .GetComponentInChildren<ApplyEffectOnEvent>();

                    // If the prefab has no ApplyEffectOnEvent child, the stun visual still spawns
                    // but carries no effects, and the effect still counts as processed.
                    if (instantiate != null)
                    {
                        // Damage uses the base scaled by spell power, while the StunStatus value
                        // is SecondaryValue without scaling, so spell power raises damage but not
                        // the stun value.
                        instantiate
                            .Do(x => x.SetProducer(self.Producer))
                            .Do(x => x.Effects.Add(
                                EffectDescription.FromId(EffectTypeId.Damage)
                                    .With(e => e.Effect.Value = self.EffectValue.ScaledBySpellPower(self))
                                    .With(e => e.Effect.Element = Element.Fire)
                                    .With(e => e.Effect.Aoe = 150)))
                            .Do(x => x.Effects.Add(
                                EffectDescription.FromId(EffectTypeId.StunStatus)
                                    .With(e => e.Effect.Value = self.SecondaryValue)
                                    .With(e => e.Effect.Aoe = 150)));
                    }
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Second FireStun tier: same half-scale prefab and 150 area, with base damage raised
            // to 100.
            repo.AddImprint(EffectTypeId.FireStun2, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 100,
                SecondaryValue = 6,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) => 
                {
                    var instantiate = Injected
                        .Instantiate(
                            ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/fire/FH_FireStun"),
                            self.WorldPosition.NearestFloorPosition(), Quaternion.identity)
                        .With(x => x.transform.Scale(.5f))
                        .GetComponentInChildren<ApplyEffectOnEvent>();

                    if (instantiate != null)
                    {
                        instantiate
                            .Do(x => x.SetProducer(self.Producer))
                            .Do(x => x.Effects.Add(
                                EffectDescription.FromId(EffectTypeId.Damage)
                                    .With(e => e.Effect.Value = self.EffectValue.ScaledBySpellPower(self))
                                    .With(e => e.Effect.Element = Element.Fire)
                                    .With(e => e.Effect.Aoe = 150)))
                            .Do(x => x.Effects.Add(
                                EffectDescription.FromId(EffectTypeId.StunStatus)
                                    .With(e => e.Effect.Value = self.SecondaryValue)
                                    .With(e => e.Effect.Aoe = 150)));
                    }
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Third FireStun tier: base damage 120, the prefab scaled to 0.7 and both children
            // widened to an area of 300, twice that of the lower tiers.
            repo.AddImprint(EffectTypeId.FireStun3, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 120,
                SecondaryValue = 6,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The larger 0.7 scale matches the doubled 300 area of the children added
                    // below.
                    var instantiate = Injected
                        .Instantiate(ResourceManager.Get<GameObject>(
                                "Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/fire/FH_FireStun"),
                            self.WorldPosition.NearestFloorPosition(), Quaternion.identity)
                        .With(x => x.transform.Scale(.7f))
                        .GetComponentInChildren<ApplyEffectOnEvent>();

                    if (instantiate != null)
                    {
                        instantiate
                            .Do(x => x.SetProducer(self.Producer))
                            .Do(x => x.Effects.Add(
                                EffectDescription.FromId(EffectTypeId.Damage)
                                    .With(e => e.Effect.Value = self.EffectValue.ScaledBySpellPower(self))
                                    .With(e => e.Effect.Element = Element.Fire)
                                    .With(e => e.Effect.Aoe = 300)))
                            .Do(x => x.Effects.Add(
                                EffectDescription.FromId(EffectTypeId.StunStatus)
                                    .With(e => e.Effect.Value = self.SecondaryValue)
                                    .With(e => e.Effect.Aoe = 300)));
                    }
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Direct fire hit on a target that also strengthens and refreshes an existing burn. It
            // has no AffectingWithoutTarget, so it needs a target; FireExplosion2 and
            // FireExplosion3 create it with their own values.
            repo.AddImprint(EffectTypeId.FireExplosion, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 100,
                SecondaryValue = 5,
                Aoe = 300,
                FxPrefabPath = "Visuals/Fx/BlazingRing_Explode/BlazingRing_Explode_01",
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Damage goes straight to the target as an effect-damage affection, scaled by
                    // spell power, with no prefab collider in between; the imprint's Aoe and
                    // FxPrefabPath are left to the processing outside this Affect.
                    global::Gameplay.EffectProcessing.Affection.CreateAffectionEntity.AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddDamageDealt(self.EffectValue.ScaledBySpellPower(self))
                        .ReplaceElement(Element.Fire)
                        .isEffectDamage = true;

                    // The same FireDot lookup as DamageConsumingBurn, here with false as the
                    // second argument; without a burn only the direct damage is dealt.
                    var burn = self.Target.Status(EffectKind.FireDot, false);

                    if (burn != null)
                    {
                        // Worked example: a burn holding 10 with SecondaryValue 5 at a scaling of
                        // 1 becomes 15, unlike DamageConsumingBurn, which ends the burn.
                        burn.ReplaceEffectValue(burn.EffectValue + self.SecondaryValue.ScaledBySpellPower(self));
                        // Resetting TimeLeft to the burn's full Duration means repeated explosions
                        // keep one burn alive and growing instead of letting it run out.
                        burn.ReplaceTimeLeft(burn.Duration);
                    }
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Three FireExplosions at 0, 0.5 and 1.0 s, each scattered by up to ±1.5 on X. Each
            // carries this effect's base damage and a burn boost of 2.3.
            repo.AddImprint(EffectTypeId.FireExplosion2, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 40,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var count = 3;
                    var selfProducer = self.Producer;
                    var selfWorldPosition = self.WorldPosition;
                    // Left unscaled here. FireExplosion scales its EffectValue by spell power
                    // inside Affect.
                    var effectValue = self.EffectValue;

                    for (var i = 0; i < count; i++)
                    {
                        // Each callback builds a separate FireExplosion entity, and the chained
                        // Replace calls override that imprint's base of 100, its ring prefab and
                        // its burn boost of 5 on the new entity.
                        Delay.WithCoroutineFor(i * .5f, () =>
                            CreateEffectEntity.AsEffect(
                                    EffectDescription.FromId(EffectTypeId.FireExplosion), selfProducer,
                                    selfWorldPosition.AddX(Random.Range(-1.5f, 1.5f)),
                                    true)
                                .ReplaceEffectValue(effectValue)
                                .ReplaceFxPrefabPath("Visuals/Fx/BlazingRing_Explode/BlazingRing_Explode_02")
                                .ReplaceSecondaryValue(2.3f));
                    }
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Third FireExplosion tier: the same three delayed explosions as FireExplosion2, with
            // base damage 50, the third ring prefab and a burn boost of 3 per explosion.
            repo.AddImprint(EffectTypeId.FireExplosion3, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 50,
                AffectingWithoutTarget = true,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var count = 3;
                    var selfProducer = self.Producer;
                    var selfWorldPosition = self.WorldPosition;
                    var effectValue = self.EffectValue;

                    for (var i = 0; i < count; i++)
                    {
                        // The random X scatter of -1.5 to 1.5 is rolled inside the callback, so
                        // each explosion gets its own offset when it fires.
                        Delay.WithCoroutineFor(i * .5f, () =>
                            CreateEffectEntity.AsEffect(
                                    EffectDescription.FromId(EffectTypeId.FireExplosion), selfProducer,
                                    selfWorldPosition.AddX(Random.Range(-1.5f, 1.5f)),
                                    true)
                                .ReplaceEffectValue(effectValue)
                                .ReplaceFxPrefabPath("Visuals/Fx/BlazingRing_Explode/BlazingRing_Explode_03")
                                .ReplaceSecondaryValue(3f));
                    }
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // On fast strikes by this producer against a target already burning, it has a 7%
            // chance to set off a fire blast at the hit point.
            repo.AddImprint(EffectTypeId.FireBlastOnBurn,
                new EffectImprint(EffectKind.BloodDotObserver)
                {
                    Targeting = EffectTargeting.SetsExternally,
                    Category = EffectCategory.Positive,
                    Element = Element.Fire,

                    PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                        initiator.Producer == self.Producer &&
                        initiator.hasOrigin &&
                        initiator.Origin == DamageOrigin.FastStrike &&
                        initiator.Target.HasStatusOfKind(EffectKind.FireDot),

                    Affect = (self, affections, initiator, initiatorAffections) =>
                    {
                        // Unity's float Random.Range includes both ends, so comparing with 0.07
                        // gives about a 7% chance on each qualifying strike.
                        if (Random.Range(0f,1f) <= .07f)
                        {
                            // The blast's value is replaced with three times the result of
                            // Get.CalculateDamage(); FireBlastNonVibrance then scales that value
                            // by spell power, so both multipliers apply.
                            CreateEffectEntity.AsEffect(
                                    EffectDescription.FromId(EffectTypeId.FireBlastNonVibrance), self.Producer,
                                    initiator.WorldPosition,
                                    true)
                                .ReplaceEffectValue(3 * Get.CalculateDamage());    
                        }

                        return self.EffectId.AsProcessed().AsList();
                    }
                });
            
            // Fire burst on one target with an area of 50; its own base of 30 applies only when
            // the creator does not replace EffectValue, as FireBlastOnBurn does.
            repo.AddImprint(EffectTypeId.FireBlastNonVibrance, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 30,
                Aoe = 50,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Deals the possibly replaced EffectValue, scaled by spell power, to the
                    // target as fire effect damage credited to the producer.
                    global::Gameplay.EffectProcessing.Affection.CreateAffectionEntity.AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddDamageDealt(self.EffectValue.ScaledBySpellPower(self))
                        .ReplaceElement(Element.Fire)
                        .isEffectDamage = true;

                    // The blast visual is spawned separately at the world position, so it appears
                    // even though the damage itself is delivered as an affection, not by the fx.
                    CreateEntity.AsEffectFx("Visuals/Fx/Blast/Blast_Fire",
                        self.WorldPosition);
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }
    }
}
