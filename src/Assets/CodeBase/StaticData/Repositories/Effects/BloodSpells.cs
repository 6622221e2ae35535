/*
 * Registers the blood-element spells and passives in an EffectRepository. Each AddImprint call
 * binds an EffectTypeId to an EffectImprint: the imprint's fields seed the effect's values,
 * PrerequisitesSatisfied gates it, and the Affect delegate does the work. An Affect body can add
 * damage or heal affections, spawn more effects through CreateEffectEntity, mark consumed statuses
 * isUnapplied, or instantiate prefabs whose emitter components carry follow-up effects. Several
 * imprints chain by id: BloodBlastOnBleed spawns BloodBlast, the explosions spawn BlowingUpDamage
 * and BloodExplosion1, LifeExtraction and Leeches spawn LifeDrain, and LeechNest spawns
 * LeechesStatus, which reapplies Leeches. Every Affect returns its own EffectId, wrapped by
 * AsProcessed, in a one-item list.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay.EffectProcessing.Common;
using StaticData.Repositories.Effects.EffectBuilding;
using Common.Extensions;
using Mechanics;
using UnityEngine;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Common.Menu;
using Assets.CodeBase.Common.Services.Particles;
using Assets.CodeBase.Gameplay;
using Assets.Entitas;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Infrastructure;
using CodeBase.Infrastructure.MonoBridge;
using CodeBase.Infrastructure.Services.Config;
using CodeBase.Gameplay;
using Common;
using CodeBase.StaticData.Repositories;
using CodeBase.StaticData.Repositories.Effects;
using CodeBase.View.Components;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Gameplay.FloorActivation;
using InControl;
using StaticData.Repositories.Effects;
using Assets.CodeBase.StaticData.EntityIds;
using Common.UI;
using ModestTree;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

namespace Assets.CodeBase.StaticData.Repositories.Effects
{
    /// <summary>
    /// Holds no state. AddTo is its only member and writes every blood imprint into the repository
    /// it is given. Calling AddTo twice on one repository repeats each AddImprint call with the
    /// same ids, and AddImprint decides what happens then.
    /// </summary>
    public static class BloodSpells
    {
        /// <summary>
        /// Every ImprintFor and FromId call below sits inside an Affect lambda, so those ids are
        /// resolved only when an effect fires, not at registration. The explosion lambdas capture
        /// repo itself, and later look up BlowingUpDamage and BloodExplosion1 through it.
        /// </summary>
        public static void AddTo(EffectRepository repo)
        {
            // Passive that fires only on a FastStrike whose initiator shares this effect's
            // producer and whose target already carries a status of kind BloodDot. The hasOrigin
            // check comes before Origin is read, so initiators without an origin are rejected
            // rather than read.
            repo.AddImprint(EffectTypeId.BloodDotVampire, new EffectImprint(EffectKind.BloodDotObserver)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => initiator.Producer == self.Producer
                    && initiator.hasOrigin && initiator.Origin == DamageOrigin.FastStrike
                    && initiator.Target.HasStatusOfKind(EffectKind.BloodDot),
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Unity's Random.Range(float, float) returns a value in [0, 1], so roughly one
                    // strike in ten heals. When the roll fails, nothing is added, but the effect
                    // is still reported as processed.
                    if (Random.Range(0f,1f) <=0.1f)
                    {
                        // The prerequisite guarantees that initiator.Producer equals
                        // self.Producer, so the heal lands on the striker, who is set as both
                        // producer and target. The amount is half of Player.Get.CalculateDamage():
                        // for example, 40 damage gives a 20 heal. It is not scaled by spell power.
                        self.AsAffectionOf()
                            .AddProducer(initiator.Producer)
                            .AddTarget(initiator.Producer)
                            .AddHealed(Player.Get.CalculateDamage() / 2f);
                    }
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Uses the same FastStrike and same-producer gate as BloodDotVampire, but does not
            // require a BloodDot on the struck target. Bleeds anywhere except on the producer are
            // enough to trigger it.
            repo.AddImprint(EffectTypeId.BloodDotIncreaseAttack, new EffectImprint(EffectKind.BloodDotObserver)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Blood,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => initiator.Producer == self.Producer
                    && initiator.hasOrigin && initiator.Origin == DamageOrigin.FastStrike,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Scans every affectable for a Bleed status. The producer is excluded, so the
                    // caster's own bleeds are never counted or consumed by its strikes.
                    var targetsWithBleedStatus = StatusBuilder.Affectables().Where(a => a.Affectable.HasStatus(EffectTypeId.Bleed) && a.Affectable != self.Producer).ToList();
                    var bleedStatuses = new List<EffectEntity>();

                    foreach (var targetWithBleedStatus in targetsWithBleedStatus)
                    {
                        // A target can hold several Bleed statuses, and each one counts. For
                        // example, two enemies with two and one bleeds give a list of three.
                        bleedStatuses.AddRange(targetWithBleedStatus.Affectable.AllStatuses(EffectTypeId.Bleed));
                    }

                    // Because && short-circuits, the 0.3f.Roll() call is skipped entirely when no
                    // bleed was found.
                    if (bleedStatuses.Count > 0 && 0.3f.Roll())
                    {
                        // Damage is a flat 10 per collected bleed, with no spell-power scaling:
                        // three bleeds deal 30. It always goes to initiator.Target, even when the
                        // bleeds sit on other enemies.
                        self.AsAffectionOf()
                            .AddProducer(self.Producer)
                            .AddTarget(initiator.Target)
                            .AddDamageDealt(10 * bleedStatuses.Count)
                            .ReplaceElement(Element.Blood)
                            .isEffectDamage = true;

                        // All collected bleeds, on every target, are consumed once the damage
                        // affection has been built. The next successful roll can therefore only
                        // count bleeds applied after this one.
                        foreach (var bleedStatus in bleedStatuses)
                        {
                            bleedStatus.isUnapplied = true;
                        }
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Unlike the strike passives above, this imprint gates only on self.isInitiator. It
            // consumes bleeds from every affectable in one pass, not just from the target.
            repo.AddImprint(EffectTypeId.ConsumeBloodDotsApplyHealByDamage, new EffectImprint(EffectKind.BloodDotObserver)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Blood,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Starts at zero so that the check further down can tell whether any bleed was
                    // found at all.
                    var effectPower = 0f;

                    foreach (var target  in StatusBuilder.Affectables())
                    {
                        if (target.Affectable != self.Producer)
                        {
                            // Reads one Bleed status per affectable, skipping the producer. Only
                            // the strongest EffectValue is kept in effectPower, but every bleed
                            // found is marked isUnapplied, whatever its strength.
                            if (target.Affectable.Status(EffectTypeId.Bleed, false) is EffectEntity bleedingStatus)
                            {
                                effectPower = Mathf.Max(bleedingStatus.EffectValue, effectPower);
                                bleedingStatus.isUnapplied = true;
                            }
                        }
                    }

                    // HealByDamage is applied only when at least one bleed was consumed.
                    if (effectPower > 0)
                    {
                        // The duration is the strongest bleed value, capped at 5 and truncated by
                        // the int cast. Values of 7.5 give 5, 2.6 gives 2, and 0.4 gives 0. The
                        // HealByDamage value is a fixed 1.3, independent of the bleeds, and
                        // TimeLeft and Duration start equal.
                        var bonusDuration = (int)Mathf.Min(effectPower, 5f);
                        StatusBuilder.ApplyStatus(EffectTypeId.HealByDamage, self.Target, self).ReplaceEffectValue(1.3f).AddTimeLeft(bonusDuration).AddDuration(bonusDuration);
                    }

                    // The swirl is placed at the target's appearance transform. It is skipped when
                    // that appearance is destroyed or null, since reading the transform of a
                    // destroyed Unity object throws.
                    if (self.Target.Appearance.IsDestroyedOrNull() == false)
                    {
                        CreateEntity.AsEffectFx("Visuals/Fx/BloodVortex_Stub/BloodSwirl_Stub", self.Target.Appearance.transform.position);
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Damage imprint with a default value of 30 and an area of 50. BloodBlastOnBleed
            // replaces the value when it spawns this effect, so the default applies only to other
            // callers.
            repo.AddImprint(EffectTypeId.BloodBlast, new EffectImprint(EffectKind.Damage)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Negative,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Element = Element.Blood,
                EffectValue = 30f,
                Aoe = 50f,
                AffectionFxPrefabPath = "Visuals/Fx/BloodWave/BloodWave",
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Damage is EffectValue scaled by spell power, dealt to self.Target as blood
                    // effect damage.
                    self.AsAffectionOf()
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddDamageDealt(self.EffectValue.ScaledBySpellPower(self))
                        .ReplaceElement(Element.Blood)
                        .isEffectDamage = true;

                    // The wave effect is spawned at the effect's world position, not at the
                    // target, using the imprint's AffectionFxPrefabPath.
                    CreateEntity.AsEffectFx(self.AffectionFxPrefabPath, self.WorldPosition);

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Strike passive with the same gate as BloodDotVampire: a FastStrike by the same
            // producer against a target carrying a BloodDot.
            repo.AddImprint(EffectTypeId.BloodBlastOnBleed, new EffectImprint(EffectKind.BloodDotObserver)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Blood,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => initiator.Producer == self.Producer
                    && initiator.hasOrigin && initiator.Origin == DamageOrigin.FastStrike
                    && initiator.Target.HasStatusOfKind(EffectKind.BloodDot),
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Random.Range(0, 1) <= 0.07 gives roughly a 7% chance per qualifying strike.
                    if (Random.Range(0f, 1f) <= 0.07f)
                    {
                        // Spawns a BloodBlast at the struck initiator's position, with EffectValue
                        // set to three times the player's damage (40 becomes 120). BloodBlast's
                        // Affect then scales that value by spell power once more.
                        CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.BloodBlast), self.Producer, initiator.WorldPosition).ReplaceEffectValue(3f * Player.Get.CalculateDamage());
                    }
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // This imprint is built by StatusBuilder.StatusReapplyOnHit instead of an inline
            // Affect. Its behaviour, and the meaning of 5f, -0.25f and 0f, are defined by that
            // helper.
            repo.AddImprint(EffectTypeId.BloodBreakOnHit, StatusBuilder.StatusReapplyOnHit(EffectKind.BloodBreak, EffectTypeId.ChangeResistBlood, Element.Blood, 5f, -0.25f, 0f));
            // First of three BloodFairy tiers. The tiers share one Affect body and differ only in
            // EffectValue: 2, 3 and 4. AffectingWithoutTarget lets it act from its world position
            // alone.
            repo.AddImprint(EffectTypeId.BloodFairy, new EffectImprint(EffectKind.BloodDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                EffectValue = 2f,
                Duration = 10f,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Loads the fairy prefab and places it at the cast position with no rotation.
                    // The emitter and the self-destruct component are configured on that instance.
                    GameObject bloodFairyObject = Assets.CodeBase.Infrastructure.Injected.Instantiate(Assets.CodeBase.Common.ResourceManager.Get<GameObject>("Visuals/Fx/BloodFairy/BloodFairy"), self.WorldPosition, Quaternion.identity);
                    EmitEffects emitEffects = bloodFairyObject.GetComponentInChildren<EmitEffects>();
                    // Setting the emitter's producer makes the effects it emits credit the caster.
                    emitEffects.SetProducer(self.Producer);

                    // The fuse is set to the imprint's Duration, 10 seconds, before the component
                    // is enabled. The fairy's lifetime therefore follows Duration.
                    bloodFairyObject.GetComponent<SelfDestructAnimated>().With(x => x.SetFuseTime(self.Duration)).With(x => x.enabled = true);

                    // IsNullOrEmpty also replaces an empty list with a new empty one, which
                    // changes nothing. The null case matters because the Add below needs a list to
                    // exist.
                    if (emitEffects.EffectsToEmit.IsNullOrEmpty())
                    {
                        emitEffects.EffectsToEmit = new List<EffectDescription>();
                    }

                    // Appends a BleedAmplify with an area of 250 and a duration of 20, twice the
                    // fairy's own 10. Its Value and ValueAmplification are both the
                    // spell-power-scaled EffectValue. Because the effect is appended, any effects
                    // the prefab already listed are kept.
                    emitEffects.EffectsToEmit.Add(EffectDescription.FromId(EffectTypeId.BleedAmplify).With(x => x.Effect.Aoe = 250f).With(x => x.Effect.Duration = 20f).With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)).With(x => x.Effect.ValueAmplification = self.EffectValue.ScaledBySpellPower(self)));
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Second fairy tier: identical to BloodFairy except that EffectValue is 3, which flows
            // into the emitted BleedAmplify.
            repo.AddImprint(EffectTypeId.BloodFairy2, new EffectImprint(EffectKind.BloodDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                EffectValue = 3f,
                Duration = 10f,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    GameObject bloodFairyObject = Assets.CodeBase.Infrastructure.Injected.Instantiate(Assets.CodeBase.Common.ResourceManager.Get<GameObject>("Visuals/Fx/BloodFairy/BloodFairy"), self.WorldPosition, Quaternion.identity);
                    EmitEffects emitEffects = bloodFairyObject.GetComponentInChildren<EmitEffects>();
                    emitEffects.SetProducer(self.Producer);

                    bloodFairyObject.GetComponent<SelfDestructAnimated>().With(x => x.SetFuseTime(self.Duration)).With(x => x.enabled = true);

                    if (emitEffects.EffectsToEmit.IsNullOrEmpty())
                    {
                        emitEffects.EffectsToEmit = new List<EffectDescription>();
                    }

                    emitEffects.EffectsToEmit.Add(EffectDescription.FromId(EffectTypeId.BleedAmplify).With(x => x.Effect.Aoe = 250f).With(x => x.Effect.Duration = 20f).With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)).With(x => x.Effect.ValueAmplification = self.EffectValue.ScaledBySpellPower(self)));
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Third fairy tier: identical except that EffectValue is 4.
            repo.AddImprint(EffectTypeId.BloodFairy3, new EffectImprint(EffectKind.BloodDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                EffectValue = 4f,
                Duration = 10f,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    GameObject bloodFairyObject = Assets.CodeBase.Infrastructure.Injected.Instantiate(Assets.CodeBase.Common.ResourceManager.Get<GameObject>("Visuals/Fx/BloodFairy/BloodFairy"), self.WorldPosition, Quaternion.identity);
                    EmitEffects emitEffects = bloodFairyObject.GetComponentInChildren<EmitEffects>();
                    emitEffects.SetProducer(self.Producer);

                    bloodFairyObject.GetComponent<SelfDestructAnimated>().With(x => x.SetFuseTime(self.Duration)).With(x => x.enabled = true);

                    if (emitEffects.EffectsToEmit.IsNullOrEmpty())
                    {
                        emitEffects.EffectsToEmit = new List<EffectDescription>();
                    }

                    emitEffects.EffectsToEmit.Add(EffectDescription.FromId(EffectTypeId.BleedAmplify).With(x => x.Effect.Aoe = 250f).With(x => x.Effect.Duration = 20f).With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)).With(x => x.Effect.ValueAmplification = self.EffectValue.ScaledBySpellPower(self)));
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Single-target explosion with a base value of 50 that consumes one BloodDot on the
            // target to boost the delayed area blast.
            repo.AddImprint(EffectTypeId.BloodExplosion1, new EffectImprint(EffectKind.BloodDamage)
            {
                Category = EffectCategory.Negative,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Aoe = 10f,
                Element = Element.Blood,
                EffectValue = 50f,
                FxPrefabPath = "Visuals/Fx/Hits/hitBlood2",
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // effectValue is the scaled base. bloodMax starts equal to it and grows only
                    // when a dot is consumed.
                    var effectValue = self.EffectValue.ScaledBySpellPower(self);
                    var bloodMax = effectValue;

                    if (self.Target.Status(EffectKind.BloodDot, false) is EffectEntity dotStatus)
                    {
                        // A dot adds three times its value, scaled separately. For example, a dot
                        // of 4 gives the scaled 12 plus the scaled 50. The dot is then marked
                        // isUnapplied, so each explosion consumes it once.
                        bloodMax = (3f * dotStatus.EffectValue).ScaledBySpellPower(self) + effectValue;
                        dotStatus.isUnapplied = true;
                    }
                    // Falls back to the effect's own position when the target has no attached
                    // entity. The position is read now and captured, so the delayed blast does not
                    // depend on the target later.
                    var targetWorldPosition = self.Target.AttachedEntity()?.WorldPosition ?? self.WorldPosition;

                    var producer = self.Producer;
                    // Producer and area are copied into locals for the callback. The area comes
                    // from OriginEffectAoe, not from this imprint's Aoe of 10.
                    var aoe = self.OriginEffectAoe;
                    // The explosion visual is spawned straight away at the target's position. The
                    // damage follows in the callback handed to Delay.For(0.85f).
                    CreateEntity.AsEffectFx("Visuals/Fx/BloodExplosion/BloodExplosion", targetWorldPosition);
                    Delay.For(0.85f).Then(() =>
                    {
                        // When the producer has been destroyed by the time the callback runs, both
                        // the camera shake and the blast are skipped.
                        if (producer.IsDestroyedOrNull() == false)
                        {
                            CreateEntity.AsCameraShake();
                            // BlowingUpDamage is looked up through the captured repo and created
                            // as an initiator at the captured position, carrying bloodMax and the
                            // captured area. Its element is then forced to Blood.
                            CreateEffectEntity
                                .AsEffect(repo.ImprintFor(EffectTypeId.BlowingUpDamage), producer, asInitiator: true, targetWorldPosition, effectValue: bloodMax, aoe: aoe)
                                .ReplaceElement(Element.Blood);
                        }
                    });

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Chain tier with a base value of 60. It adds a second, wider BloodExplosion1 when a
            // BloodDot is consumed.
            repo.AddImprint(EffectTypeId.BloodExplosionChain1, new EffectImprint(EffectKind.BloodDamage)
            {
                Category = EffectCategory.Negative,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Aoe = 10f,
                Element = Element.Blood,
                EffectValue = 60f,
                FxPrefabPath = "Visuals/Fx/Hits/hitBlood2",
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var effectValue = self.EffectValue.ScaledBySpellPower(self);
                    var bloodMax = effectValue;
                    // The effect's own position is captured separately from the target's, because
                    // the chained blast is centred on it rather than on the target.
                    var selfWorldPosition = self.WorldPosition;
                    var targetWorldPosition = self.Target.AttachedEntity()?.WorldPosition ?? self.WorldPosition;
                    var producer = self.Producer;
                    var aoe = self.OriginEffectAoe;

                    if (self.Target.Status(EffectKind.BloodDot, false) is EffectEntity dotStatus)
                    {
                        bloodMax = (3f * dotStatus.EffectValue).ScaledBySpellPower(self) + effectValue;

                        // Runs only when a dot was found. It spawns BloodExplosion1 at the
                        // effect's position with half of bloodMax and an area of 200. For example,
                        // a bloodMax of 110 gives 55. Unlike the main blast, this callback does
                        // not check the producer.
                        Delay.For(0.85f,
                            () =>
                            {
                                CreateEffectEntity
                                    .AsEffect(repo.ImprintFor(EffectTypeId.BloodExplosion1), producer, asInitiator: true, selfWorldPosition, effectValue: bloodMax/2, aoe: 200f);
                            });

                        // The dot's value has already been read into bloodMax, so marking it
                        // isUnapplied after scheduling loses nothing.
                        dotStatus.isUnapplied = true;
                    }

                    // The same immediate visual and delayed producer-checked BlowingUpDamage as
                    // BloodExplosion1, using the possibly boosted bloodMax.
                    CreateEntity.AsEffectFx("Visuals/Fx/BloodExplosion/BloodExplosion", targetWorldPosition);

                    Delay.For(0.85f).Then(() =>
                    {
                        if (producer.IsDestroyedOrNull() == false)
                        {
                            CreateEntity.AsCameraShake();
                            CreateEffectEntity
                                .AsEffect(repo.ImprintFor(EffectTypeId.BlowingUpDamage), producer, asInitiator: true, targetWorldPosition, effectValue: bloodMax, aoe: aoe)
                                .ReplaceElement(Element.Blood); 
                        }
                    });

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Highest chain tier: base value 70, and the dot bonus multiplier rises from 3 to 4.
            repo.AddImprint(EffectTypeId.BloodExplosionChain2, new EffectImprint(EffectKind.BloodDamage)
            {
                Category = EffectCategory.Negative,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Aoe = 10f,
                Element = Element.Blood,
                EffectValue = 70f,
                FxPrefabPath = "Visuals/Fx/Hits/hitBlood2",
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var effectValue = self.EffectValue.ScaledBySpellPower(self);
                    var bloodMax = effectValue;
                    var selfWorldPosition = self.WorldPosition;
                    var targetWorldPosition = self.Target.AttachedEntity()?.WorldPosition ?? self.WorldPosition;
                    var producer = self.Producer;
                    var aoe = self.OriginEffectAoe;

                    if (self.Target.Status(EffectKind.BloodDot, false) is EffectEntity dotStatus)
                    {
                        // For example, a dot of 4 gives the scaled 16 plus the scaled 70. The
                        // chained BloodExplosion1 again receives half of this total.
                        bloodMax = (4f * dotStatus.EffectValue).ScaledBySpellPower(self) + effectValue;

                        Delay.For(0.85f,
                            () =>
                            {
                                CreateEffectEntity
                                    .AsEffect(repo.ImprintFor(EffectTypeId.BloodExplosion1), producer, asInitiator: true, selfWorldPosition, effectValue: bloodMax/2, aoe: 200f);
                            });

                        dotStatus.isUnapplied = true;
                    }

                    CreateEntity.AsEffectFx("Visuals/Fx/BloodExplosion/BloodExplosion", targetWorldPosition);

                    Delay.For(0.85f).Then(() =>
                    {
                        if (producer.IsDestroyedOrNull() == false)
                        {
                            CreateEntity.AsCameraShake();
                            CreateEffectEntity
                                .AsEffect(repo.ImprintFor(EffectTypeId.BlowingUpDamage), producer, asInitiator: true, targetWorldPosition, effectValue: bloodMax, aoe: aoe)
                                .ReplaceElement(Element.Blood);
                        }
                    });

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Comet spell: a slow comet lands at the floor point nearest the cast position, and
            // the effects attached to its ApplyEffectOnEvent component deliver the damage.
            repo.AddImprint(EffectTypeId.BloodComet, new EffectImprint(EffectKind.BloodDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                EffectValue = 100f,
                SecondaryValue = 5f,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // ApplyEffectOnEvent is found on the prefab or one of its children. Its
                    // Effects list and producer are filled in here, and that component applies
                    // them.
                    var cometStart = Infrastructure.Injected.Instantiate(Common.ResourceManager.Get<GameObject>("Visuals/Fx/SlowBloodComets/SlowBloodComet_StartOne_spell"), self.WorldPosition.NearestFloorPosition(), Quaternion.identity).GetComponentInChildren<ApplyEffectOnEvent>();
                    cometStart.SetProducer(self.Producer);
                    // Direct damage with an area of 20, using the scaled EffectValue of 100.
                    cometStart.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage).With(x => x.Effect.Aoe = 20f).With(x => x.Effect.Element = Element.Blood).
                        With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));
                    // BleedAmplify with the same area of 20. Both its amplification and its value
                    // are the scaled SecondaryValue of 5.
                    cometStart.Effects.Add(EffectDescription.FromId(EffectTypeId.BleedAmplify).With(x => x.Effect.Aoe = 20f).With(x => x.Effect.Element = Element.Blood).
                        With(x => x.Effect.ValueAmplification = self.SecondaryValue.ScaledBySpellPower(self)).With(x => x.Effect.Value = self.SecondaryValue.ScaledBySpellPower(self)));
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Same slow comet as BloodComet, followed by one fast comet.
            repo.AddImprint(EffectTypeId.BloodComet2, new EffectImprint(EffectKind.BloodDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                EffectValue = 100f,
                SecondaryValue = 5f,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var cometStart = Infrastructure.Injected.Instantiate(Common.ResourceManager.Get<GameObject>("Visuals/Fx/SlowBloodComets/SlowBloodComet_StartOne_spell"), self.WorldPosition.NearestFloorPosition(), Quaternion.identity).GetComponentInChildren<ApplyEffectOnEvent>();
                    cometStart.SetProducer(self.Producer);
                    cometStart.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage).With(x => x.Effect.Aoe = 20f).With(x => x.Effect.Element = Element.Blood).
                        With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));
                    cometStart.Effects.Add(EffectDescription.FromId(EffectTypeId.BleedAmplify).With(x => x.Effect.Aoe = 20f).With(x => x.Effect.Element = Element.Blood).
                        With(x => x.Effect.ValueAmplification = self.SecondaryValue.ScaledBySpellPower(self)).With(x => x.Effect.Value = self.SecondaryValue.ScaledBySpellPower(self)));
                    // Producer, position and SecondaryValue are captured into locals for the
                    // delayed callback. self is still captured as well, for spell-power scaling.
                    var producer = self.Producer;
                    var selfWorldPosition = self.WorldPosition;
                    var selfSecondaryValue = self.SecondaryValue;
                    // The bound of 1 means the loop body runs once, so exactly one fast comet is
                    // scheduled, after a delay of 2 seconds.
                    for (int i = 0; i < 1; ++i)
                    {
                        Delay.WithCoroutineFor(2f + i * 0.2f, () =>
                        {
                            // The fast comet lands at the captured position's nearest floor point,
                            // shifted along x by a random amount in [-1, 1]. It deals a fixed 100
                            // scaled by spell power, in a much wider area of 300.
                            var fastComet = Infrastructure.Injected.Instantiate(Common.ResourceManager.Get<GameObject>("Visuals/Fx/SlowBloodComets/FastBloodComet"), selfWorldPosition.NearestFloorPosition().AddX(UnityEngine.Random.Range(-1f, 1f)), Quaternion.identity).GetComponentInChildren<ApplyEffectOnEvent>();
                            fastComet.SetProducer(producer);
                            fastComet.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage).With(x => x.Effect.Aoe = 300f).With(x => x.Effect.Element = Element.Blood).
                                With(x => x.Effect.Value = 100f.ScaledBySpellPower(self)));
                            fastComet.Effects.Add(EffectDescription.FromId(EffectTypeId.BleedAmplify).With(x => x.Effect.Aoe = 300f).With(x => x.Effect.Element = Element.Blood).
                                With(x => x.Effect.ValueAmplification = selfSecondaryValue.ScaledBySpellPower(self))
                                .With(x => x.Effect.Value = selfSecondaryValue.ScaledBySpellPower(self)));
                        });
                    }
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Top comet tier: the slow comet plus two fast comets, each dealing 70 scaled instead
            // of 100.
            repo.AddImprint(EffectTypeId.BloodComet3, new EffectImprint(EffectKind.BloodDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                EffectValue = 100f,
                SecondaryValue = 5f,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var cometStart = Infrastructure.Injected.Instantiate(Common.ResourceManager.Get<GameObject>("Visuals/Fx/SlowBloodComets/SlowBloodComet_StartOne_spell"), self.WorldPosition.NearestFloorPosition(), Quaternion.identity).GetComponentInChildren<ApplyEffectOnEvent>();
                    cometStart.SetProducer(self.Producer);
                    cometStart.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage).With(x => x.Effect.Aoe = 20f).With(x => x.Effect.Element = Element.Blood).
                        With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self)));
                    cometStart.Effects.Add(EffectDescription.FromId(EffectTypeId.BleedAmplify).With(x => x.Effect.Aoe = 20f).With(x => x.Effect.Element = Element.Blood).
                        With(x => x.Effect.ValueAmplification = self.SecondaryValue.ScaledBySpellPower(self)).With(x => x.Effect.Value = self.SecondaryValue.ScaledBySpellPower(self)));
                    var producer = self.Producer;
                    var selfWorldPosition = self.WorldPosition;
                    var selfSecondaryValue = self.SecondaryValue;
                    for (int i = 0; i < 2; ++i)
                    {
                        // C# for-loops share one loop variable across all iterations. Without this
                        // copy, both delayed callbacks would read i as 2.
                        var counter = i;
                        // Delays of 2.0 and 2.2 seconds. Here i is read immediately, so it needs
                        // no copy.
                        Delay.WithCoroutineFor(2f + i * 0.2f, () =>
                        {
                            // The Do call applies the random x shift only when counter > 0, so the
                            // first fast comet targets the nearest floor point and the second is
                            // jittered.
                            var fastComet = Infrastructure.Injected.Instantiate(Common.ResourceManager.Get<GameObject>("Visuals/Fx/SlowBloodComets/FastBloodComet"), selfWorldPosition.NearestFloorPosition().Do(x => x.AddX(UnityEngine.Random.Range(-1f, 1f)), counter > 0), Quaternion.identity).GetComponentInChildren<ApplyEffectOnEvent>();
                            fastComet.SetProducer(producer);
                            fastComet.Effects.Add(EffectDescription.FromId(EffectTypeId.Damage).With(x => x.Effect.Aoe = 300f).With(x => x.Effect.Element = Element.Blood).
                                With(x => x.Effect.Value = 70f.ScaledBySpellPower(self)));
                            fastComet.Effects.Add(EffectDescription.FromId(EffectTypeId.BleedAmplify).With(x => x.Effect.Aoe = 300f).With(x => x.Effect.Element = Element.Blood).
                                With(x => x.Effect.ValueAmplification = selfSecondaryValue.ScaledBySpellPower(self))
                                .With(x => x.Effect.Value = selfSecondaryValue.ScaledBySpellPower(self)));
                        });
                    }
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Drains life from an organic target. It deals EffectValue as damage and heals the
            // producer by the same amount. The default is 80, and LifeExtraction and Leeches
            // replace it.
            repo.AddImprint(EffectTypeId.LifeDrain, new EffectImprint(EffectKind.Heal)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                EffectValue = 80f,
                AffectionFxPrefabPath = "Gameplay/Enemies/OldMill/devouredGuard/DevouredGuard_SuckOut/DevouredGuard_SuckOut",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    
                    // Non-organic or effect-immune targets take no damage and give no heal, yet
                    // the effect still reports itself processed.
                    if (self.Target.Substance == Substance.Organic && !self.Target.State.IsEffectImmune)
                    {
                        // The damage is EffectValue without spell-power scaling, so callers must
                        // pass a value that is already scaled. The affection's fx path is replaced
                        // only when self has one. isBlowUpIfLethal is set on this damage.
                        self.AsAffectionOf().
                            AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(self.EffectValue)
                            .ReplaceElement(Element.Blood)
                            .Do(x => { x.ReplaceFxPrefabPath(self.AffectionFxPrefabPath); }, self.hasAffectionFxPrefabPath)
                            .With(x => { x.isBlowUpIfLethal = true; }).isEffectDamage = true;
                        // The heal is skipped when the producer is destroyed or null, but the
                        // damage above still applies.
                        if (self.Producer.IsDestroyedOrNull() == false)
                        {
                            // The heal equals the damage amount, with the producer as its target.
                            self.AsAffectionOf().AddHealed(self.EffectValue)
                                .AddProducer(self.Producer)
                                .AddTarget(self.Producer);
                        }
                    }
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // First LifeExtraction tier: base 25 and dot multiplier 4. The tiers differ only in
            // these numbers.
            repo.AddImprint(EffectTypeId.LifeExtraction, new EffectImprint(EffectKind.Heal)
            {
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 25f,
                SecondaryValue = 4f,
                Aoe = 10f,
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                FxPrefabPath = "Visuals/Fx/Hits/hitBlood2",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // effectSelf is the scaled base. Without a dot it is the whole drain amount.
                    var effectSelf = self.EffectValue.ScaledBySpellPower(self);
                    var effectValue = effectSelf;
                   
                    if (self.Target.Status(EffectKind.BloodDot, false) is EffectEntity dotStatus)
                    {
                        // A consumed dot adds SecondaryValue times its value, scaled. For example,
                        // a dot of 5 gives the scaled 20 plus the scaled 25. The dot is then
                        // unapplied.
                        effectValue = (self.SecondaryValue * dotStatus.EffectValue).ScaledBySpellPower(self) + effectSelf;
                        dotStatus.isUnapplied = true;
                    }

                    // The result reaches the target through a LifeDrain initiator, with its
                    // position and value replaced. LifeDrain does not scale again, so this scaling
                    // is the only one applied.
                    CreateEffectEntity
                        .AsEffect(EffectDescription.FromId(EffectTypeId.LifeDrain), self.Producer, self.Target, asInitiator: true)
                        .ReplaceWorldPosition(self.WorldPosition)
                        .ReplaceEffectValue(effectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Second tier: base 35 and dot multiplier 6.
            repo.AddImprint(EffectTypeId.LifeExtraction2, new EffectImprint(EffectKind.Heal)
            {
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 35f,
                SecondaryValue = 6f,
                Aoe = 10f,
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                FxPrefabPath = "Visuals/Fx/Hits/hitBlood2",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var effectSelf = self.EffectValue.ScaledBySpellPower(self);
                    var effectValue = effectSelf;
                   
                    if (self.Target.Status(EffectKind.BloodDot, false) is EffectEntity dotStatus)
                    {
                        effectValue = (self.SecondaryValue * dotStatus.EffectValue).ScaledBySpellPower(self) + effectSelf;
                        dotStatus.isUnapplied = true;
                    }

                    CreateEffectEntity
                        .AsEffect(EffectDescription.FromId(EffectTypeId.LifeDrain), self.Producer, self.Target, asInitiator: true)
                        .ReplaceWorldPosition(self.WorldPosition)
                        .ReplaceEffectValue(effectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Third tier: base 50 and dot multiplier 8.
            repo.AddImprint(EffectTypeId.LifeExtraction3, new EffectImprint(EffectKind.Heal)
            {
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 50f,
                SecondaryValue = 8f,
                Aoe = 10f,
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                FxPrefabPath = "Visuals/Fx/Hits/hitBlood2",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var effectSelf = self.EffectValue.ScaledBySpellPower(self);
                    var effectValue = effectSelf;
                    
                    if (self.Target.Status(EffectKind.BloodDot, false) is EffectEntity dotStatus)
                    {
                        effectValue = (self.SecondaryValue * dotStatus.EffectValue).ScaledBySpellPower(self) + effectSelf;
                        dotStatus.isUnapplied = true;
                    }

                    CreateEffectEntity
                        .AsEffect(EffectDescription.FromId(EffectTypeId.LifeDrain), self.Producer, self.Target, asInitiator: true)
                        .ReplaceWorldPosition(self.WorldPosition)
                        .ReplaceEffectValue(effectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Per-application leech effect: each time it is processed, it spawns a LifeDrain for
            // EffectValue. The default is 3, and LeechesStatus supplies its own value.
            repo.AddImprint(EffectTypeId.Leeches, new EffectImprint(EffectKind.LifeLeechStatus)
            {
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                Targeting = EffectTargeting.SetsExternally,
                FxPrefabPath = "Visuals/Fx/LeechesFx/LeechesFx",
                EffectValue = 3f,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Leech drains strip LifeDrain's suck-out effect, but only when the new entity
                    // has one, so the remove call never runs on an entity without the component.
                    CreateEffectEntity
                     .AsEffect(EffectDescription.FromId(EffectTypeId.LifeDrain), self.Producer, self.Target, asInitiator: true).Do(x =>
                     {
                         x.RemoveAffectionFxPrefabPath();
                     }, x => x.hasAffectionFxPrefabPath).ReplaceEffectValue(self.EffectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Status wrapper. It reapplies Leeches on the target with this imprint's Duration and
            // EffectValue, defaults 12 and 15, and a fixed Period of 2.
            repo.AddImprint(EffectTypeId.LeechesStatus, new EffectImprint(EffectKind.LifeLeechStatus)
            {
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 15f,
                Duration = 12f,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // ReapplyStatus receives self.EffectId as well as producer and target. The
                    // producer is then set again on the returned entity, so the status credits the
                    // caster.
                    StatusBuilder.ReapplyStatus(EffectDescription.FromId(EffectTypeId.Leeches).With(x => x.Effect.Duration = self.Duration).With(x => x.Effect.Period = 2f).With(x => x.Effect.Value = self.EffectValue), self.Producer, self.Target, self.EffectId).ReplaceProducer(self.Producer);
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Area trigger that starts LeechesStatus on its target. It overrides that status's
            // defaults with its own Duration of 11 and value of 10.
            repo.AddImprint(EffectTypeId.LeechNest, new EffectImprint(EffectKind.ApplyEffect)
            {
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                Targeting = EffectTargeting.SetsExternally,
                Aoe = 10f,
                Duration = 11f,
                EffectValue = 10f,
                FxPrefabPath = "Visuals/Fx/LeechesFx/LeechesExplode",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // ReplaceDuration and ReplaceEffectValue run after creation, so
                    // LeechesStatus's imprint defaults of 12 and 15 never reach the target from
                    // this path.
                    CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.LeechesStatus), self.Producer, self.Target, asInitiator: true).ReplaceDuration(self.Duration).ReplaceEffectValue(self.EffectValue);
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Second nest tier: its area grows from 10 to 120 and the leech value rises to 12.
            repo.AddImprint(EffectTypeId.LeechNest2, new EffectImprint(EffectKind.ApplyEffect)
            {
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                Targeting = EffectTargeting.SetsExternally,
                Aoe = 120f,
                Duration = 11f,
                EffectValue = 12f,
                FxPrefabPath = "Visuals/Fx/LeechesFx/LeechesExplode",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.LeechesStatus), self.Producer, self.Target, asInitiator: true).ReplaceDuration(self.Duration).ReplaceEffectValue(self.EffectValue);
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Third nest tier: the same area of 120, with a leech value of 15.
            repo.AddImprint(EffectTypeId.LeechNest3, new EffectImprint(EffectKind.ApplyEffect)
            {
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                Targeting = EffectTargeting.SetsExternally,
                Aoe = 120f,
                Duration = 11f,
                EffectValue = 15f,
                FxPrefabPath = "Visuals/Fx/LeechesFx/LeechesExplode",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.LeechesStatus), self.Producer, self.Target, asInitiator: true).ReplaceDuration(self.Duration).ReplaceEffectValue(self.EffectValue);
                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }
    }
}
