/*
 * Registers effect imprints into an EffectRepository and offers shortcuts that fetch a few of them
 * by id through Repo.Effects. Each imprint pairs default settings (kind, category, targeting,
 * element, value, effect and sound paths) with two delegates. PrerequisitesSatisfied decides
 * whether the effect runs for a given initiator and its affections. Affect does the work: it
 * creates affection entities, spawns further effects, or edits affections the initiator already
 * queued, and it returns the processed-effect records. Reactive imprints such as BlockHeal,
 * IgnorePhysDamage, ReflectPhysDamage and HealByDamage read initiatorAffections.OnTarget, so they
 * only change something once the initiator's affections exist. The static _effectBuffer is shared
 * state used only by EnchantEmpower.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.StaticData.Repositories.Effects;
using Common;
using Common.EntityIndices;
using Common.Extensions;
using Mechanics;
using StaticData.Repositories.Effects;
using EffectBuilding = StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;

namespace Assets.CodeBase.StaticData.Repositories.Effects
{
    /// <summary>
    /// Holds the imprint definitions for plain, self-contained effects and shortcut accessors for
    /// some of them. AddTo writes into whatever repository it is given, while the shortcuts read
    /// Repo.Effects. The shortcuts therefore only return these imprints once the repository behind
    /// Repo.Effects holds these ids.
    /// </summary>
    public static class Simple
    {
        /// <summary>
        /// Each shortcut looks the imprint up on every call instead of caching it, so it always
        /// reflects what Repo.Effects holds at that moment.
        /// </summary>
        public static EffectImprint DamageOnNextHitPercent() => Repo.Effects.ImprintFor(EffectTypeId.DamageOnNextHitPercent);
        public static EffectImprint DamageOnNextHitFlat() => Repo.Effects.ImprintFor(EffectTypeId.DamageOnNextHitFlat);
        public static EffectImprint Heal() => Repo.Effects.ImprintFor(EffectTypeId.Heal);
        public static EffectImprint BlockHeal() => Repo.Effects.ImprintFor(EffectTypeId.BlockHeal);
        public static EffectImprint IncreaseDamage() => Repo.Effects.ImprintFor(EffectTypeId.IncreaseDamage);
        public static EffectImprint StaminaChange() => Repo.Effects.ImprintFor(EffectTypeId.StaminaChange);
        /// <summary>
        /// Stun() returns the StunStatus imprint, the organic-only timed wrapper, not the bare Stun
        /// flag imprint registered below. The bare Stun imprint has no shortcut here.
        /// </summary>
        public static EffectImprint Stun() => Repo.Effects.ImprintFor(EffectTypeId.StunStatus);
        public static EffectImprint Silence() => Repo.Effects.ImprintFor(EffectTypeId.Silence);
        public static EffectImprint Invulnerable() => Repo.Effects.ImprintFor(EffectTypeId.Invulnerable);
        public static EffectImprint EffectImmune() => Repo.Effects.ImprintFor(EffectTypeId.EffectImmune);
        public static EffectImprint DotCleanse() => Repo.Effects.ImprintFor(EffectTypeId.DotCleanse);
        public static EffectImprint Damage() => Repo.Effects.ImprintFor(EffectTypeId.Damage);
        public static EffectImprint ParryHint() => Repo.Effects.ImprintFor(EffectTypeId.ParryHint);

        /// <summary>
        /// Registers every imprint in this class under its EffectTypeId. Several Affect delegates
        /// capture repo (IncreaseDamage uses repo.ImprintFor, EnchantEmpower uses repo.Enchants and
        /// repo.EnchantAmplifiers), so they read this repository when the effect runs, not when it
        /// is registered. HealByDamage instead goes through Heal(), which reads Repo.Effects.
        /// </summary>
        public static void AddTo(EffectRepository repo)
        {
            // Flat heal scaled by spell power. The isInitiator prerequisite means it runs only
            // when this effect is the initiator itself, not as a reaction to another effect's
            // affections. The visual and sound paths are copied onto the affection only when the
            // effect actually carries them.
            repo.AddImprint(EffectTypeId.Heal, new EffectImprint(EffectKind.Heal)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Meta,
                EffectValue = 1f,
                AffectionFxPrefabPath = "Visuals/Fx/Heal/heal",
                SoundFxPath = "Common/SoundFx/spells/spell_healing",
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Non-organic targets get no heal affection, but the effect is still reported
                    // as processed below, so it is consumed either way.
                    if (self.Target.Substance.Is(Substance.Organic))
                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddHealed(self.EffectValue.ScaledBySpellPower(self))
                            .Do(x => x.AddFxPrefabPath(self.AffectionFxPrefabPath),
                                self.hasAffectionFxPrefabPath)
                            .Do(x => x.AddSoundFxPath(self.SoundFxPath),
                                self.hasSoundFxPath);

                    // A single processed record for this effect, with no link to another effect,
                    // because it acted on its own.
                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Heals a share of the target's effective max HP and is not scaled by spell power,
            // unlike Heal. Example: EffectValue 0.1 on a target with 250 effective max HP gives
            // AddHealed(25).
            repo.AddImprint(EffectTypeId.PercentageHeal, new EffectImprint(EffectKind.Heal)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Meta,
                EffectValue = 0.1f,
                AffectionFxPrefabPath = "Visuals/Fx/Heal/heal",
                SoundFxPath = "Common/SoundFx/spells/spell_healing",
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    if (self.Target.Substance.Is(Substance.Organic))
                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddHealed(self.Target.MaxHp.Effective * self.EffectValue)
                            .Do(x => x.AddFxPrefabPath(self.AffectionFxPrefabPath),
                                self.hasAffectionFxPrefabPath)
                            .Do(x => x.AddSoundFxPath(self.SoundFxPath),
                                self.hasSoundFxPath);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Creates one cooldown-change affection per spell slot owned by the player, each
            // carrying EffectValue (-0.3 by default). The slots are picked by their Producer being
            // the player, not by self.Target, so the target only fills the affection's Target
            // field.
            repo.AddImprint(EffectTypeId.AllSpellCooldownChange, new EffectImprint(EffectKind.CooldownDecrease)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Meta,
                EffectValue = -0.3f,
                SoundFxPath = "Common/SoundFx/spells/spell_healing",
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Queries the group on every call. Only entities that carry SpellId, Spell and
                    // Producer together count as spell slots.
                    var spells = StaticCleaners.GameContext()
                        .GetGroup(GameMatcher.AllOf(GameMatcher.SpellId, GameMatcher.Spell, GameMatcher.Producer));

                    // Slots of any other producer are skipped. With no player-owned slots, no
                    // affection is made and the effect is still processed.
                    foreach (var spellSlot in spells)
                        if (spellSlot.Producer == Gameplay.Player.Get)
                            CreateAffectionEntity
                                .AsAffectionOf(self)
                                .AddProducer(self.Producer)
                                .AddTarget(self.Target)
                                .ReplaceSpellLink(spellSlot.SpellId)
                                .AddCooldownChange(self.EffectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Deals EffectValue as flat damage. The affection takes the effect's own element when
            // it has one and falls back to Physical otherwise. isValueHidden is copied from the
            // effect.
            repo.AddImprint(EffectTypeId.Damage, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Physical,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    // isEffectDamage matters downstream here. IgnorePhysDamage and
                    // ReflectPhysDamage skip affections with this flag, so damage from this
                    // imprint is never reduced or reflected by them. HealByDamage does not filter
                    // on it, so this damage still counts for that imprint.
                    CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddDamageDealt(self.EffectValue)
                        .With(x=>x.isValueHidden = self.isValueHidden)
                        .ReplaceElement(self.hasElement ? self.Element : Element.Physical)
                        .isEffectDamage = true;

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Same as Damage, with isBlowUpIfLethal also set on the affection.
            repo.AddImprint(EffectTypeId.BlowingUpDamage, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Physical,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddDamageDealt(self.EffectValue)
                        .ReplaceElement(self.hasElement ? self.Element : Element.Physical)
                        .With(x=>x.isValueHidden = self.isValueHidden)
                        .With(x=>x.isBlowUpIfLethal = true)
                        .isEffectDamage = true;

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Same flat damage, but nothing is created when the target is the producer itself.
            // Self-hits are dropped and the effect is still marked processed.
            repo.AddImprint(EffectTypeId.DamageNonSelf, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Physical,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    // Reference comparison of entities: only the exact producer entity is
                    // excluded.
                    if (self.Target != self.Producer)
                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(self.EffectValue)
                            .ReplaceElement(self.hasElement ? self.Element : Element.Physical)
                            .isEffectDamage = true;

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Deals damage only when the target is the player entity. Any other target yields no
            // affection, but the effect is still consumed.
            repo.AddImprint(EffectTypeId.DamagePlayerOnly, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Physical,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    if (self.Target == Gameplay.Player.Get)
                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(self.EffectValue)
                            .ReplaceElement((self.hasElement ? self.Element : Element.Physical))
                            .isEffectDamage = true;

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Player-only damage marked isElectric. The imprint's default Element is Fire. The
            // affection uses the effect's element when it has one and Physical otherwise.
            repo.AddImprint(EffectTypeId.ElectricDamagePlayerOnly, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    if (self.Target == Gameplay.Player.Get)
                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(self.EffectValue)
                            .ReplaceElement((self.hasElement ? self.Element : Element.Physical))
                            .With(x => x.isElectric = true)
                            .isEffectDamage = true;

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Unconditional version of the electric damage above: any target is hit, the affection
            // is flagged isElectric, and the element falls back to Physical.
            repo.AddImprint(EffectTypeId.ElectricDamage, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddDamageDealt(self.EffectValue)
                        .ReplaceElement((self.hasElement ? self.Element : Element.Physical))
                        .With(x => x.isElectric = true)
                        .isEffectDamage = true;

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Hits only targets whose attached entity is a boss add or a summon, and always hides
            // the number, unlike Damage, which copies isValueHidden.
            repo.AddImprint(EffectTypeId.DamageBossAddsOnly, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Physical,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    // AttachedEntity may yield null. The null-conditional checks compared with ==
                    // true treat a missing entity as "not an add", so no damage is made.
                    var attachedEntity = self.Target.AttachedEntity();
                    
                    if (attachedEntity?.isBossAdd == true || attachedEntity?.isSummon == true)
                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(self.EffectValue)
                            .ReplaceElement((self.hasElement ? self.Element : Element.Physical))
                            .With(x=> x.isValueHidden = true)
                            .isEffectDamage = true;

                    return self.EffectId.AsProcessed().AsList();
                }
            });       
            
            // Damage flagged isPure. Without an element on the effect it falls back to
            // Element.Unknown rather than Physical, and it keeps the effect's isValueHidden.
            repo.AddImprint(EffectTypeId.PureDamage, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Meta,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddDamageDealt(self.EffectValue)
                        .ReplaceElement((self.hasElement ? self.Element : Element.Unknown))
                        .With(x => x.isPure = true)
                        .With(x=> x.isValueHidden = self.isValueHidden)
                        .isEffectDamage = true;
        
                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Arms a next-hit modifier on the target. The modifier carries EffectValue (2 by
            // default) and names AttackDamageChange as the effect to apply on that hit. The delay
            // duration and visual path are copied only when the effect has them.
            repo.AddImprint(EffectTypeId.DamageOnNextHitPercent, new EffectImprint(EffectKind.NextHitModifier)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Meta,
                EffectValue = 2f,
                FxPrefabPath = "Visuals/Fx/heavy_strike/HeavyStrike",
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Existing next-hit modifiers aimed at the producer are destroyed first. When
                    // the producer buffs itself, a new cast therefore replaces the pending
                    // modifier instead of stacking a second one. ToList snapshots the index before
                    // SafeDestroy changes it.
                    foreach (var modifier in StaticCleaners.AffectionContext().GetEntitiesWithTarget(self.Producer).ToList())
                        if (modifier.hasNextHitModifier)
                            modifier.SafeDestroy();

                    CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .ReplaceEffectValue(self.EffectValue)
                        .AddNextHitModifier(EffectTypeId.AttackDamageChange)
                        .Do(x => x.ReplaceDelayDuration(self.DelayDuration),
                            self.hasDelayDuration)
                        .Do(x => x.ReplaceFxPrefabPath(self.FxPrefabPath),
                            self.hasFxPrefabPath);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Multiplies the damage of the linked attack by EffectValue. Example: an attack with
            // Damage 40 and EffectValue 2 becomes 80. The prerequisite needs both isInitiator and
            // an attackLink, so attackLink.Id is safe to read in Affect.
            repo.AddImprint(EffectTypeId.AttackDamageChange, new EffectImprint
            {
                Kind = EffectKind.DamageChange,
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 2f,
                Element = Element.Meta,
                Category = EffectCategory.Positive,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator && self.hasAttackLink,
                Affect = (self, affections, send, receive) =>
                {
                    // The attack may already be gone by lookup time. In that case no damage change
                    // or chromatic-aberration visual happens.
                    var attackEntity = StaticCleaners.AttackContext().GetEntityWithId(self.attackLink.Id);

                    if (attackEntity != null)
                    {
                        // The attack is marked isBlowUpIfLethal together with the boosted damage,
                        // so a kill by this boosted hit carries that flag.
                        attackEntity.ReplaceDamage(attackEntity.Damage * self.EffectValue);
                        attackEntity.isBlowUpIfLethal = true;

                        Entitas.CreateEntity.AsChromaticAberrationFxCenter(attackEntity.WorldPosition);
                    }

                    // The camera shake is scheduled 0.12 after the effect runs, whether or not the
                    // attack was found.
                    Delay.For(0.12f).Then(() => Entitas.CreateEntity.AsCameraShake());

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Creates a bare affection flagged isStun, with no duration of its own. StunStatus
            // applies this id as a timed status.
            repo.AddImprint(EffectTypeId.Stun, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Negative,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .With(x => x.isStun = true);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Applies the Stun id as a status on organic targets, with TimeLeft and Duration both
            // set to EffectValue. Example: EffectValue 2.5 starts a status with 2.5 left out of
            // 2.5 total. Non-organic targets are skipped and the effect is still processed.
            repo.AddImprint(EffectTypeId.StunStatus, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 1f,
                Category = EffectCategory.Negative,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    if (self.Target.Substance.Is(Substance.Organic))
                        EffectBuilding.StatusBuilder
                            .ApplyStatus(EffectTypeId.Stun, self.Target, self)
                            .AddTimeLeft(self.EffectValue)
                            .AddDuration(self.EffectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Flag affection: marks the target isSilence for this affection, with no value or
            // duration set here.
            repo.AddImprint(EffectTypeId.Silence, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Negative,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .With(x => x.isSilence = true);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Flag affection carrying isInvulnerable. Any duration comes from the effect entity,
            // not from this delegate.
            repo.AddImprint(EffectTypeId.Invulnerable, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .With(x => x.isInvulnerable = true);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Flag affection carrying isEffectImmune on the target.
            repo.AddImprint(EffectTypeId.EffectImmune, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .With(x => x.isEffectImmune = true);

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Flag affection carrying isImmortality. The effect id is Immortal but the component
            // name differs, so search by both names when tracing it.
            repo.AddImprint(EffectTypeId.Immortal, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .With(x => x.isImmortality = true);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Targeting is Producer, so the cleanse works on the caster's own statuses. Every
            // status whose IsDot() is true is flagged isUnapplied rather than destroyed here.
            // Non-DoT statuses are left untouched.
            repo.AddImprint(EffectTypeId.DotCleanse, new EffectImprint(EffectKind.Cleanse)
            {
                Targeting = EffectTargeting.Producer,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    // With no statuses, the loop does nothing and only the visual below can still
                    // fire.
                    var statuses = self.Target.AllStatuses();

                    foreach (var statusEffect in statuses)
                        if (statusEffect.IsDot())
                            statusEffect.isUnapplied = true;

                    // IsDestroyedOrNull also covers a Unity object that was destroyed but is still
                    // referenced. The visual spawns at the producer's position only while its
                    // appearance is alive.
                    if(!self.Producer.Appearance.IsDestroyedOrNull())
                        Entitas.CreateEntity.AsEffectFx("Visuals/Fx/SpellFxs/FX_dot_cleanse", self.Producer.Appearance.transform.position);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Reacts to the initiator rather than initiating: it runs when any of the initiator's
            // affections heals. Each heal on this effect's target shrinks to Healed × (1 −
            // EffectValue). Example: 50 with EffectValue 0.4 leaves 30, and the default of 1
            // cancels the heal.
            repo.AddImprint(EffectTypeId.BlockHeal, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = EffectTargeting.SetsExternally,
                EffectValue =  1f,
                Category = EffectCategory.Negative,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, initiator, initiatorAffections) =>
                    initiatorAffections.OnTarget.Any(t => t.hasHealed),
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The prerequisite accepts heals on any target, but only heals aimed at
                    // self.Target are changed. If none match, nothing changes and the effect is
                    // still processed.
                    foreach (var healing in initiatorAffections.OnTarget.Where(t => t.hasHealed && t.Target == self.Target))
                        healing.ReplaceHealed(healing.Healed - healing.Healed * self.EffectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Subtracts a flat EffectValue from each non-effect damage affection of the initiator
            // that hits this target, and records the absorbed part as Ignored. Example with
            // EffectValue 5: damage 12 becomes 7 with Ignored 5, and damage 3 becomes 0 with
            // Ignored 3.
            repo.AddImprint(EffectTypeId.IgnorePhysDamage, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, _, initiator, initiatorAffections) =>
                    initiatorAffections.OnTarget.Any(t => t.hasDamageDealt && !t.isEffectDamage),
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Effect damage (isEffectDamage) is excluded, so reflected or DoT-style damage
                    // made by these imprints is never reduced here.
                    var allDamages = initiatorAffections.OnTarget
                        .Where(damage => damage.hasDamageDealt && !damage.isEffectDamage && damage.Target == self.Target);

                    var processedIds = new List<ProcessedEffect>();

                    foreach (var damage in allDamages)
                    {
                        var originalDamage = damage.DamageDealt;
                        // ZeroIfNegative keeps the damage from dropping below zero when the shield
                        // exceeds the hit.
                        var newDamage = (originalDamage - self.EffectValue).ZeroIfNegative();
                        damage.ReplaceDamageDealt(newDamage);
                        // Ignored is the smaller of the shield and the original damage, so it
                        // never reports more than was actually blocked.
                        damage.AddIgnored(self.EffectValue >= originalDamage ? originalDamage : self.EffectValue);

                        Debug.Log($"Ignored: {damage.Ignored}");

                        // One processed record per damage affection, each tied to that damage's
                        // source effect id. If no damage matches, the returned list is empty.
                        processedIds.Add(self.EffectId.AsProcessed(damage.effectLink.Id));
                    }

                    return processedIds;
                }
            });

            // Sends damage back to whoever produced each non-effect damage affection hitting this
            // target. Example: an incoming 20 with EffectValue 0.5 returns 10 from the target to
            // the attacker. It reads DamageDealt as it stands when this runs, so an earlier
            // reduction of the same affection lowers the reflected amount.
            repo.AddImprint(EffectTypeId.ReflectPhysDamage, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, _, initiator, initiatorAffections) =>
                    initiatorAffections.OnTarget.Any(t => t.hasDamageDealt && !t.isEffectDamage),
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var allDamage = initiatorAffections.OnTarget
                        .Where(damage => damage.hasDamageDealt && !damage.isEffectDamage && damage.Target == self.Target);

                    var processedIds = new List<ProcessedEffect>();

                    foreach (var damage in allDamage)
                    {
                        // The reflected affection swaps roles: the protected target becomes its
                        // producer and the original attacker becomes its target.
                        var damageBack = CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Target)
                            .AddTarget(damage.Producer)
                            .AddDamageDealt(damage.DamageDealt * self.EffectValue)
                            .AddOrigin(DamageOrigin.Effect)
                            .AddKind(EffectKind.Damage);

                        // Flagging the reflection as effect damage keeps this imprint and
                        // IgnorePhysDamage from reacting to it, because both filter out
                        // isEffectDamage. Without the flag, two reflectors could bounce damage
                        // back and forth.
                        damageBack.isEffectDamage = true;
                        damageBack.isSpawningNewSupressed = true;

                        processedIds.Add(self.EffectId.AsProcessed(damage.effectLink.Id));
                    }

                    return processedIds;
                }
            });

            // Spawns a new Heal initiator effect for every damage affection of the initiator that
            // hits this target, effect damage included. Example: 30 damage with EffectValue 0.5
            // yields a Heal effect valued 15. That Heal then still applies spell-power scaling and
            // its organic-target check.
            repo.AddImprint(EffectTypeId.HealByDamage, new EffectImprint(EffectKind.Heal)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, _, initiator, initiatorAffections) =>
                    initiatorAffections.OnTarget.Any(t => t.hasDamageDealt),
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var allDamage = initiatorAffections.OnTarget
                        .Where(damage => damage.hasDamageDealt && damage.Target == self.Target);

                    var processedIds = new List<ProcessedEffect>();

                    foreach (var damage in allDamage)
                    {
                        // The heal is a separate effect entity processed later, not an affection
                        // written here, so it goes through Heal's own prerequisites and Affect.
                        CreateEffectEntity
                            .AsInitiatorEffect(Heal(), self.Producer, self.Target)
                            .ReplaceEffectValue(damage.DamageDealt * self.EffectValue);

                        processedIds.Add(self.EffectId.AsProcessed(damage.effectLink.Id));
                    }

                    return processedIds;
                }
            });

            // Splits into two hidden-icon initiator effects built from the IncreaseMaxDamage and
            // IncreaseMinDamage imprints, both carrying this EffectValue. With a Duration, both
            // get TimeLeft and Duration set to it and become applied effects. Without one,
            // isAppliedEffect stays false.
            repo.AddImprint(EffectTypeId.IncreaseDamage, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    CreateEffectEntity
                        .AsInitiatorEffect(repo.ImprintFor(EffectTypeId.IncreaseMaxDamage), self.Producer, self.Target)
                        .ReplaceTarget(self.Target)
                        .ReplaceEffectValue(self.EffectValue)
                        .Do(x => x.ReplaceTimeLeft(self.Duration), self.hasDuration)
                        .Do(x => x.ReplaceDuration(self.Duration), self.hasDuration)
                        .With(x => x.isIconHidden = true)
                        .With(x => x.isAppliedEffect = self.hasDuration);

                    CreateEffectEntity
                        .AsInitiatorEffect(repo.ImprintFor(EffectTypeId.IncreaseMinDamage),
                            self.Producer, self.Target)
                        .ReplaceTarget(self.Target)
                        .ReplaceEffectValue(self.EffectValue)
                        .Do(x => x.ReplaceTimeLeft(self.Duration), self.hasDuration)
                        .Do(x => x.ReplaceDuration(self.Duration), self.hasDuration)
                        .With(x => x.isIconHidden = true)
                        .With(x => x.isAppliedEffect = self.hasDuration);
                    
                    // The attack-up visual spawns only when the target has an appearance
                    // reference.
                    if (self.Target.Appearance != null)
                        Entitas.CreateEntity.AsEffectFx("Visuals/Fx/SpellFxs/FX_attack_up", self.Target.Appearance.transform.position);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Category is decided by the sign of the value: above 0 is Positive, and 0 or less is
            // Negative. Example: -10 restores -10 stamina and is tagged Negative. The imprint's
            // own category stays Unknown.
            repo.AddImprint(EffectTypeId.StaminaChange, new EffectImprint(EffectKind.StaminaChange)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Unknown,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddStaminaRestored(self.EffectValue)
                        .ReplaceCategory(self.EffectValue > 0f ? EffectCategory.Positive : EffectCategory.Negative);

                    // A visual spawns only when both an affection visual path and a target
                    // appearance exist.
                    if (self.hasAffectionFxPrefabPath && self.Target.Appearance != null)
                        Entitas.CreateEntity.AsEffectFx(self.AffectionFxPrefabPath,
                            self.Target.Appearance.transform.position);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Flag affection carrying isParryHint for the target.
            repo.AddImprint(EffectTypeId.ParryHint, new EffectImprint(EffectKind.ApplyEffect)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .With(x => x.isParryHint = true);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Makes two percentage stat changes, one on MaxDamage and one on MinDamage, both by
            // EffectValue. No default EffectValue is set in this initializer, so the amount comes
            // from the imprint's default or from whatever sets the effect's value.
            repo.AddImprint(EffectTypeId.Weakness, new EffectImprint(EffectKind.DamageChange)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Negative,
                Element = Element.Meta,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddStatChanged(StatsMain.MaxDamage, self.EffectValue)
                        .isPercentage = true;

                    CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddStatChanged(StatsMain.MinDamage, self.EffectValue)
                        .isPercentage = true;

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Affect creates no affection and only reports the effect as processed.
            repo.AddImprint(EffectTypeId.CorpseExplosion, new EffectImprint(EffectKind.OnDeathExplosion)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // On organic targets, gives a heal and a stamina restore of the same EffectValue. The
            // heal is not scaled by spell power, unlike Heal. Non-organic targets get neither
            // affection.
            repo.AddImprint(EffectTypeId.HealAndStamina, new EffectImprint(EffectKind.Heal)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Meta,
                EffectValue = 1f,
                AffectionFxPrefabPath = "Visuals/Fx/Heal/heal",
                SoundFxPath = "Common/SoundFx/spells/spell_healing",
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    if (self.Target.Substance.Is(Substance.Organic))
                    {
                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddHealed(self.EffectValue)
                            .Do(x => x.AddFxPrefabPath(self.AffectionFxPrefabPath),
                                self.hasAffectionFxPrefabPath)
                            .Do(x => x.AddSoundFxPath(self.SoundFxPath),
                                self.hasSoundFxPath);

                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddStaminaRestored(self.EffectValue);

                        // The stamina visual needs an appearance and a positive value. A zero or
                        // negative EffectValue still creates both affections but shows no visual.
                        if (self.Target.Appearance != null && self.EffectValue > 0f)
                            Entitas.CreateEntity.AsEffectFx("Visuals/Fx/SpellFxs/FX_stamina_restore", self.Target.Appearance.transform.position);
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Consumes the target's radiance DoT. It deals EffectValue × the DoT's EffectValue as
            // Radiance effect damage, then flags the DoT isUnapplied. Example: 3 × 4 = 12. Without
            // such a DoT nothing happens, and the effect is still processed.
            repo.AddImprint(EffectTypeId.SimpleRadianceVibrance, new EffectImprint(EffectKind.RadianceVibrance)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Radiance,
                EffectValue = 3f,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    // Status returns null when the target has no status of that kind, which the
                    // check below relies on.
                    var dotEntity = self.Target.Status(EffectKind.RadianceDot);

                    if (dotEntity != null)
                    {
                        var resultDamage = self.EffectValue * dotEntity.EffectValue;

                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(resultDamage)
                            .ReplaceElement(Element.Radiance)
                            .isEffectDamage = true;

                        EffectExtensions.PlayRippleFx(self);
                            
                        // The DoT is flagged only after the burst is created, so its EffectValue
                        // is read before it is unapplied.
                        dotEntity.isUnapplied = true;
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Same burst-and-consume pattern keyed on the BloodDot status: damage is EffectValue ×
            // the DoT's value, dealt as Blood effect damage.
            repo.AddImprint(EffectTypeId.SimpleBloodVibrance, new EffectImprint(EffectKind.BloodVibrance)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Blood,
                EffectValue = 3f,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    var dotEntity = self.Target.Status(EffectKind.BloodDot);

                    if (dotEntity != null)
                    {
                        var resultDamage = self.EffectValue * dotEntity.EffectValue;

                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(resultDamage)
                            .ReplaceElement(Element.Blood)
                            .isEffectDamage = true;

                        EffectExtensions.PlayRippleFx(self);
                            
                        dotEntity.isUnapplied = true;
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Same pattern for FireDot, dealt as Fire effect damage. Example: EffectValue 3 on a
            // DoT valued 2 deals 6.
            repo.AddImprint(EffectTypeId.SimpleFireVibrance, new EffectImprint(EffectKind.FireVibrance)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 3f,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    var dotEntity = self.Target.Status(EffectKind.FireDot);

                    if (dotEntity != null)
                    {
                        var resultDamage = self.EffectValue * dotEntity.EffectValue;

                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(resultDamage)
                            .ReplaceElement(Element.Fire)
                            .isEffectDamage = true;

                        EffectExtensions.PlayRippleFx(self);
                            
                        dotEntity.isUnapplied = true;
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });
                        
            // Same pattern for PoisonDot, dealt as Poison effect damage, after which the poison
            // DoT is flagged unapplied.
            repo.AddImprint(EffectTypeId.SimplePoisonVibrance, new EffectImprint(EffectKind.PoisonVibrance)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Poison,
                EffectValue = 3f,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    var dotEntity = self.Target.Status(EffectKind.PoisonDot);

                    if (dotEntity != null)
                    {
                        var resultDamage = self.EffectValue * dotEntity.EffectValue;

                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(resultDamage)
                            .ReplaceElement(Element.Poison)
                            .isEffectDamage = true;

                        EffectExtensions.PlayRippleFx(self);
                            
                        dotEntity.isUnapplied = true;
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });
                        
            // Same pattern for IceDot, dealt as Ice effect damage. A target with no ice DoT takes
            // nothing.
            repo.AddImprint(EffectTypeId.SimpleIceVibrance, new EffectImprint(EffectKind.IceVibrance)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Ice,
                EffectValue = 3f,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, affections, send, receive) =>
                {
                    var dotEntity = self.Target.Status(EffectKind.IceDot);

                    if (dotEntity != null)
                    {
                        var resultDamage = self.EffectValue * dotEntity.EffectValue;

                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(resultDamage)
                            .ReplaceElement(Element.Ice)
                            .isEffectDamage = true;

                        EffectExtensions.PlayRippleFx(self);
                            
                        dotEntity.isUnapplied = true;
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Observes attacks. It runs only when the initiator shares this effect's producer, has
            // an origin, and that origin is FastStrike. For each effect on the attacker whose
            // Prototype is a listed enchant with an amplifier entry, it spawns that amplifier
            // effect with Value and ValueAmplification set to EffectValue, from the attacker to
            // the attack's target.
            repo.AddImprint(EffectTypeId.EnchantEmpower, new EffectImprint(EffectKind.AttackObserver)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Element.Meta,
                EffectValue = 1f,
                FxPrefabPath = "Gameplay/Items/Weapons/Enchant/Enchant_Blood/Enchant_Blood",
                HeroWeaponFx = true,
                PrerequisitesSatisfied = (self, _, initiator, _) =>
                    initiator.Producer == self.Producer && initiator.hasOrigin && initiator.Origin == DamageOrigin.FastStrike,
                Affect = (self, arrivedTo, initiator, _) =>
                {
                    // Effects are gathered into the shared _effectBuffer and iterated from there,
                    // so effects spawned inside the loop are not part of this pass.
                    foreach (var allEffect in StaticCleaners.EffectContext().GetEntitiesWithTarget(initiator.Producer)
                                 .GetEntities(_effectBuffer))
                    {
                        // Every enchant id is checked against each effect. If repo.Enchants lists
                        // an id twice, a matching effect spawns two amplifiers.
                        foreach (var enchantId in repo.Enchants)
                        {
                            if (allEffect.hasPrototype && allEffect.Prototype == enchantId &&
                                repo.EnchantAmplifiers.TryGetValue(enchantId, out var amplifier))
                            {
                                CreateEffectEntity
                                    .AsEffect(EffectDescription.FromId(amplifier)
                                            .With(x => x.Effect.Value = self.EffectValue)
                                            .With(x => x.Effect.ValueAmplification = self.EffectValue), 
                                        initiator.Producer, initiator.Target, true);
                            }
                        }
                    }

                    // Clearing the buffer after use leaves it empty for the next run and drops the
                    // entity references it held.
                    _effectBuffer.Clear();

                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }

        /// <summary>
        /// Static, shared scratch list with an initial capacity of 32. Only EnchantEmpower fills
        /// and clears it.
        /// </summary>
        private static List<EffectEntity> _effectBuffer = new (32);
    }
}
