/*
 * Registers the enemy-skill effect imprints into an EffectRepository. Status imprints (silence,
 * invulnerable, effect immune, weakness, immortal) put a timed status on organic targets. Combo
 * imprints spawn a second initiator effect from the invulnerable or immortal imprint and also
 * apply a heal-by-damage or reflect status. The energy beam imprint emits a damage affection.
 * Every prerequisite passes only for initiator effect entities, and every Affect returns its own
 * effect id marked processed. The combos look up their sub-imprints through the captured repo when
 * Affect runs, not at registration.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.Entitas;
using CodeBase.StaticData.Repositories.Effects;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;

namespace Assets.CodeBase.StaticData.Repositories.Effects
{
    public static class CommonEnemySkills
    {
        /// <summary>
        /// Adds ten imprints under ten distinct EffectTypeId keys. What happens if an id is already
        /// present depends on AddImprint.
        /// </summary>
        public static void AddTo(EffectRepository repo)
        {
            // No Targeting is set here, so the imprint's default targeting applies. EffectValue
            // serves as both TimeLeft and Duration of the Silence status: an EffectValue of 3
            // gives a status with TimeLeft 3 and Duration 3.
            repo.AddImprint(EffectTypeId.SilenceStatus, new EffectImprint(EffectKind.ApplyEffect)
            {
                Category = EffectCategory.Negative,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Non-organic targets get no status, yet the effect is still returned as
                    // processed, so it is consumed with no result.
                    if (self.Target.Substance.Is(Substance.Organic))
                        StatusBuilder.ApplyStatus(EffectTypeId.Silence, self.Target, self)
                            .AddTimeLeft(self.EffectValue)
                            .AddDuration(self.EffectValue);

                    // The only id returned is this effect's own, so the effect is finished after
                    // one Affect call.
                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Same flow as silence, but the target is supplied from outside (SetsExternally). The
            // combo imprints below rely on that when they create this effect with an explicit
            // target.
            repo.AddImprint(EffectTypeId.InvulnerableStatus, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    if (self.Target.Substance.Is(Substance.Organic))
                        StatusBuilder.ApplyStatus(EffectTypeId.Invulnerable, self.Target, self)
                            .AddTimeLeft(self.EffectValue)
                            .AddDuration(self.EffectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Unlike the plain status imprints, this one refreshes an existing status instead of
            // adding a second one.
            repo.AddImprint(EffectTypeId.EffectImmuneStatus, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    if (self.Target.Substance.Is(Substance.Organic))
                    {
                        // Looks up an existing EffectImmune status on the target, passing false as
                        // the second argument. A null result means the target has none yet.
                        var effectImmuneStatus = self.Target.Status(EffectTypeId.EffectImmune, false);
                        // First application creates the status. Later applications only reset
                        // TimeLeft and Duration to the new EffectValue, so the timer restarts
                        // rather than adding up: 2 left plus a new value of 5 gives 5.
                        if (effectImmuneStatus == null)
                            StatusBuilder.ApplyStatus(EffectTypeId.EffectImmune, self.Target, self)
                                .AddTimeLeft(self.EffectValue)
                                .AddDuration(self.EffectValue);
                        else
                            effectImmuneStatus.ReplaceTimeLeft(self.EffectValue)
                                .ReplaceDuration(self.EffectValue);

                        // The visual is spawned on both branches, so every application plays it at
                        // the target's current position.
                        CreateEntity.AsEffectFx("Visuals/Fx/EffectImmunity/effect_immune", self.Target.Appearance.transform.position);
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Defaults are Duration 5 and EffectValue -1. Here Duration drives the timing and
            // EffectValue is the strength copied into the status, whereas the other imprints use
            // EffectValue as time.
            repo.AddImprint(EffectTypeId.WeaknessStatus, new EffectImprint(EffectKind.ApplyEffect)
            {
                Category = EffectCategory.Negative,
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Element = Element.Meta,
                Duration = 5,
                EffectValue = -1,
                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    if (self.Target.Substance.Is(Substance.Organic))
                    {
                        var weaknessStatus = self.Target.Status(EffectTypeId.Weakness, false);
                        // With no Weakness present, a status is built with this effect's value and
                        // a timer equal to Duration.
                        if (weaknessStatus == null)
                            StatusBuilder.ApplyStatus(EffectTypeId.Weakness, self.Target, self)
                                .ReplaceEffectValue(self.EffectValue)
                                .AddTimeLeft(self.Duration)
                                .AddDuration(self.Duration);
                        else
                            weaknessStatus.ReplaceTimeLeft(self.Duration)
                                .ReplaceDuration(self.Duration);

                        CreateEntity.AsEffectFx("Visuals/Fx/attack_down/weakness", self.Target.Appearance.transform.position);
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Same shape as the invulnerable imprint, applying the Immortal status to organic
            // targets for EffectValue time.
            repo.AddImprint(EffectTypeId.ImmortalStatus, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    if (self.Target.Substance.Is(Substance.Organic))
                        StatusBuilder.ApplyStatus(EffectTypeId.Immortal, self.Target, self)
                            .AddTimeLeft(self.EffectValue)
                            .AddDuration(self.EffectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // No Targeting is set, and no organic check is made here. HealByDamage is applied to
            // any target, while the spawned invulnerable effect does its own organic check.
            repo.AddImprint(EffectTypeId.InvulnerableAndHealWithDamage, new EffectImprint(EffectKind.ApplyEffect)
            {
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Creates a separate initiator effect from the InvulnerableStatus imprint with
                    // the same producer and target. Its value is overwritten with this effect's
                    // value, so invulnerability and HealByDamage share one length: an EffectValue
                    // of 4 gives both statuses 4.
                    CreateEffectEntity
                        .AsInitiatorEffect(repo.ImprintFor(EffectTypeId.InvulnerableStatus), self.Producer, self.Target)
                        .ReplaceEffectValue(self.EffectValue);

                    StatusBuilder.ApplyStatus(EffectTypeId.HealByDamage, self.Target, self)
                        .AddTimeLeft(self.EffectValue)
                        .AddDuration(self.EffectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Same pairing as above, but the second status reflects physical damage instead of
            // healing.
            repo.AddImprint(EffectTypeId.InvulnerableAndReflectDamage, new EffectImprint(EffectKind.ApplyEffect)
            {
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    CreateEffectEntity
                        .AsInitiatorEffect(repo.ImprintFor(EffectTypeId.InvulnerableStatus), self.Producer, self.Target)
                        .ReplaceEffectValue(self.EffectValue);

                    // The reflect status's own value is fixed at 1 and this effect's value is used
                    // only as its time. So EffectValue changes how long reflection lasts, not how
                    // strong it is.
                    StatusBuilder.ApplyStatus(EffectTypeId.ReflectPhysDamage, self.Target, self)
                        .ReplaceEffectValue(1)
                        .AddTimeLeft(self.EffectValue)
                        .AddDuration(self.EffectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Immortal counterpart of the heal combo. It builds its sub-effect from the
            // ImmortalStatus imprint with the shared EffectValue as length.
            repo.AddImprint(EffectTypeId.ImmortalAndHealWithDamage, new EffectImprint(EffectKind.ApplyEffect)
            {
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    CreateEffectEntity
                        .AsInitiatorEffect(repo.ImprintFor(EffectTypeId.ImmortalStatus), self.Producer, self.Target)
                        .ReplaceEffectValue(self.EffectValue);

                    StatusBuilder.ApplyStatus(EffectTypeId.HealByDamage, self.Target, self)
                        .AddTimeLeft(self.EffectValue)
                        .AddDuration(self.EffectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Immortal counterpart of the reflect combo: reflect value 1 for EffectValue time,
            // alongside an immortal effect of the same length.
            repo.AddImprint(EffectTypeId.ImmortalAndReflectDamage, new EffectImprint(EffectKind.ApplyEffect)
            {
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    CreateEffectEntity
                        .AsInitiatorEffect(repo.ImprintFor(EffectTypeId.ImmortalStatus), self.Producer, self.Target)
                        .ReplaceEffectValue(self.EffectValue);

                    StatusBuilder.ApplyStatus(EffectTypeId.ReflectPhysDamage, self.Target, self)
                        .ReplaceEffectValue(1)
                        .AddTimeLeft(self.EffectValue)
                        .AddDuration(self.EffectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // A Damage-kind imprint with a default value of 1. The damage itself is not applied
            // here; it is handed off as an affection entity.
            repo.AddImprint(EffectTypeId.EnergyBeamDamage, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Element = Element.Meta,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, _, _, _) =>
                {
                    // The affection carries this effect's producer and target, DamageDealt equal
                    // to EffectValue, and the effect's element, falling back to Meta when the
                    // effect has none. It is flagged as effect damage for whatever processes
                    // affections.
                    CreateAffectionEntity.AsAffectionOf(self).AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddDamageDealt(self.EffectValue)
                        .ReplaceElement(self.hasElement ? self.Element : Element.Meta).isEffectDamage = true;

                    // Like the other imprints, the beam effect is marked processed right after its
                    // affection is queued.
                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }
    }
}
