/*
 * Registers stamina-related effect imprints in an EffectRepository. Each imprint pairs fixed data
 * (kind, targeting, category, element, values, FX path) with a PrerequisitesSatisfied predicate
 * and an Affect callback. Affect spawns effect, affection, attack or status entities and returns
 * the imprint's own id as processed. Several imprints spend the target's stamina for a heal or a
 * damage boost once stamina exceeds 10% of max. Two of them queue a next-hit modifier that
 * AttackDamageChangeGhostingDamage1 later resolves into a doubled hit plus a delayed follow-up
 * attack. The rest stun the player at low stamina, or give timed damage buffs paired with a hidden
 * stamina-cost debuff.
 */
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.Entitas;
using CodeBase.StaticData.Repositories.Effects;
using Common;
using Gameplay.Combat.Attacks;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;

namespace Assets.CodeBase.StaticData.Repositories.Effects
{
    /// <summary>
    /// Holds no state; all behaviour lives in the lambdas stored on the imprints that AddTo
    /// registers.
    /// </summary>
    public static class StaminaBased
    {
        /// <summary>
        /// Adds each imprint under its EffectTypeId, so the repository resolves these ids to the
        /// data and callbacks defined below.
        /// </summary>
        public static void AddTo(EffectRepository repo)
        {
            // Converts all of the target's current stamina into healing, but only when the effect
            // is the initiator.
            repo.AddImprint(EffectTypeId.HealWithStamina, new EffectImprint(EffectKind.BloodVibrance)
            {
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Mechanics.Element.Meta,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections)
                    => self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The gate is 10% of effective max stamina. With max 100, stamina 10 does
                    // nothing and 10.5 passes; the comparison is strictly greater.
                    if (self.Target.Stamina > self.Target.MainStats[Mechanics.StatsMain.MaxStamina].Effective * 0.1f)
                    {
                        // The heal amount equals current stamina. With 50 stamina, the spawned
                        // heal effect carries value 50.
                        CreateEffectEntity
                            .AsInitiatorEffect(Simple.Heal(), self.Producer, self.Target)
                            .ReplaceEffectValue(self.Target.Stamina);

                        // Records a stamina restore of minus the current stamina, so the same 50
                        // appears here as -50, matching the heal above.
                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddStaminaRestored(-self.Target.Stamina);
                    }

                    // The imprint is reported as processed whether or not the stamina gate passed,
                    // so a failed gate still consumes the effect.
                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });


            // Trades 80% of current stamina for a next-hit damage percentage effect on the target.
            repo.AddImprint(EffectTypeId.DamageWithStamina, new EffectImprint(
                EffectKind.Damage)
            {
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Mechanics.Element.Physical,
                FxPrefabPath = "Visuals/Fx/SpellFxs/FX_attack_up",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections)
                    => self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Uses the same strict 10%-of-max stamina gate as the heal above.
                    if (self.Target.Stamina > self.Target.MainStats[Mechanics.StatsMain.MaxStamina].Effective * 0.1f)
                    {
                        // The next-hit bonus is fixed at 8 and delayed by 0.3. Its size does not
                        // depend on how much stamina is spent.
                        CreateEffectEntity
                            .AsInitiatorEffect(Simple.DamageOnNextHitPercent(), self.Producer, self.Target)
                            .ReplaceEffectValue(8)
                            .ReplaceDelayDuration(0.3f);

                        // With 50 stamina the restore value is -40. The FX path is copied from the
                        // imprint so the attack_up visual plays with the drain.
                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddFxPrefabPath(self.FxPrefabPath)
                            .AddStaminaRestored(-self.Target.Stamina * 0.8f);
                    }

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // Rank 1 of the twice-damage variant: value 7, drains 85% of stamina, and arms the
            // ghosting damage change as a next-hit modifier.
            repo.AddImprint(EffectTypeId.DamageTwiceWithStamina1, new EffectImprint(
                EffectKind.Damage)
            {
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Mechanics.Element.Physical,
                FxPrefabPath = "Visuals/Fx/SpellFxs/FX_attack_up",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections)
                    => self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    if (self.Target.Stamina > self.Target.MainStats[Mechanics.StatsMain.MaxStamina].Effective * 0.1f)
                    {
                        // Removes every existing next-hit modifier aimed at the producer so only
                        // the new one stays pending. The results are copied with ToList first so
                        // the loop does not walk a collection that the destroys may change.
                        var toClear = StaticCleaners.AffectionContext().GetEntitiesWithTarget(self.Producer).ToList();
                        foreach (var e in toClear)
                            if (e.hasNextHitModifier)
                                e.SafeDestroy();

                        // This affection carries the modifier. It names
                        // AttackDamageChangeGhostingDamage1 as the effect to run on the next hit,
                        // with value 7 and a 0.3 delay.
                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .ReplaceEffectValue(7)
                            .AddNextHitModifier(EffectTypeId.AttackDamageChangeGhostingDamage1)
                            .ReplaceDelayDuration(0.3f);

                        // A separate affection handles the stamina cost and FX. With 40 stamina it
                        // records -34.
                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddFxPrefabPath(self.FxPrefabPath)
                            .AddStaminaRestored(-self.Target.Stamina * 0.85f);
                    }

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // Rank 2 of the same pattern: value 9 instead of 7, drain 90% instead of 85%, same
            // modifier target.
            repo.AddImprint(EffectTypeId.DamageTwiceWithStamina2, new EffectImprint(
                EffectKind.Damage)
            {
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Mechanics.Element.Physical,
                FxPrefabPath = "Visuals/Fx/SpellFxs/FX_attack_up",
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections)
                    => self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    if (self.Target.Stamina > self.Target.MainStats[Mechanics.StatsMain.MaxStamina].Effective * 0.1f)
                    {
                        var toClear = StaticCleaners.AffectionContext().GetEntitiesWithTarget(self.Producer).ToList();
                        foreach (var e in toClear)
                            if (e.hasNextHitModifier)
                                e.SafeDestroy();

                        // Arms the same ghosting modifier as rank 1; only the effect value
                        // differs.
                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .ReplaceEffectValue(9)
                            .AddNextHitModifier(EffectTypeId.AttackDamageChangeGhostingDamage1)
                            .ReplaceDelayDuration(0.3f);

                        // With 40 stamina this records -36.
                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddFxPrefabPath(self.FxPrefabPath)
                            .AddStaminaRestored(-self.Target.Stamina * 0.9f);
                    }

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // Run through the next-hit modifiers above. It doubles the linked attack's damage and
            // schedules a weaker delayed echo hit at the same position.
            repo.AddImprint(EffectTypeId.AttackDamageChangeGhostingDamage1, new EffectImprint()
            {
                Kind = EffectKind.DamageChange,
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Category = EffectCategory.Positive,
                Element = Mechanics.Element.Meta,
                EffectValue = 2f,
                FxPrefabPath = "Visuals/Fx/heavy_strike/HeavyStrike",

                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections)
                    => self.isInitiator && self.hasAttackLink,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The prerequisite guarantees an attack link, but the attack entity may
                    // already be gone. In that case the damage and FX steps are skipped.
                    var attack = StaticCleaners.AttackContext().GetEntityWithId(self.attackLink.Id);
                    if (attack != null)
                    {
                        // EffectValue is 2, so a 30-damage attack becomes 60.
                        var increasedDamage = attack.Damage * self.EffectValue;
                        attack.ReplaceDamage(increasedDamage);
                        // Both the boosted attack and the echo below are flagged to blow up if
                        // lethal.
                        attack.isBlowUpIfLethal = true;

                        var worldPos = attack.WorldPosition;

                        CreateEntity.AsEffectFx(self.FxPrefabPath, worldPos);
                        CreateEntity.AsChromaticAberrationFxCenter(worldPos);

                        // Creates the echo attack with its own new id. It keeps the original
                        // producer, element and origin, deals 55% of the boosted damage (60 gives
                        // 33) and has delay 1.2.
                        CreateAttackEntity.Empty()
                            .WithNewId()
                            .AddProducer(attack.Producer)
                            .AddWorldPosition(worldPos)
                            .AddDamage(increasedDamage * 0.55f)
                            .AddElement(attack.Element)
                            .AddOrigin(attack.Origin)
                            .AddDelay(1.2f)
                            .With(x =>
                            {
                                x.isBlowUpIfLethal = true;
                            })
                            .With(x =>
                            {
                                x.isSimpleAttack = true;
                            })
                            .With(x =>
                            {
                                x.isPlayerAttack = true;
                            });

                        // The ghost FX appears after 0.5, before the echo attack's 1.2 delay.
                        Delay.For(0.5f).Then(() =>
                        {
                            CreateEntity.AsEffectFx("Visuals/Fx/heavy_strike/HeavyStrike_Ghost", worldPos);
                        });
                    }

                    // Lies outside the null check, so the camera shake is scheduled even when the
                    // linked attack was not found.
                    Delay.For(0.12f).Then(() =>
                    {
                        CreateEntity.AsCameraShake();
                    });

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // Stuns the player when their stamina runs out. EffectValue 1 is used as the damage
            // recorded on the affection.
            repo.AddImprint(EffectTypeId.ZeroStaminaStun, new EffectImprint(
                EffectKind.Stun)
            {
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                EffectValue = 1,
                Category = EffectCategory.Negative,
                Element = Mechanics.Element.Meta,

                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                
                Affect = (self, affections, initiator, initiatorAffections) =>       
                {
                    // Acts only on the player. Stamina must be at most 5 (inclusive), and an
                    // already stunned player is skipped so stuns do not stack.
                    if (self.Target == Player.Get && self.Target.Stamina <= 5f && !self.Target.State.IsStunned) {
                        // The stun status timer and duration both come from this effect's
                        // Duration, which is not set in this imprint.
                        StatusBuilder.ApplyStatus(EffectTypeId.Stun, self.Target, self)
                            .AddTimeLeft(self.Duration)
                            .AddDuration(self.Duration);

                        // Records 1 point of effect damage. Its element falls back to Meta when
                        // the effect has none.
                        CreateAffectionEntity
                            .AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(self.EffectValue)
                            .ReplaceElement(self.hasElement ? self.Element : Mechanics.Element.Meta)
                            .isEffectDamage = true;
                    }

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // A stamina-cost penalty that fires on the producer's own fast or strong strikes. All
            // three conditions must hold.
            repo.AddImprint(EffectTypeId.StaminaCostDebuff, new EffectImprint(
                EffectKind.StaminaCostDebuff)
            {
                Targeting = Mechanics.EffectTargeting.Producer,
                Category = EffectCategory.Negative,
                EffectValue = -5,
                Element = Mechanics.Element.Meta,

                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => 
                    initiator.Producer == self.Producer &&
                    initiator.hasOrigin &&
                    (initiator.Origin == Mechanics.DamageOrigin.FastStrike || initiator.Origin == Mechanics.DamageOrigin.StrongStrike),

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Records EffectValue as restored stamina, so the imprint default of -5 takes
                    // 5 stamina per qualifying strike. The category is forced to Negative on the
                    // affection.
                    CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddStaminaRestored(self.EffectValue)
                        .ReplaceCategory(EffectCategory.Negative);

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // Rank 1 of a damage buff: 25% increased damage for 20. SecondaryValue is used as the
            // stamina-cost penalty.
            repo.AddImprint(EffectTypeId.DamageIncreaseForStamina, new EffectImprint(
                EffectKind.DamageBuff)
            {
                Targeting = Mechanics.EffectTargeting.Producer,
                Category = EffectCategory.Positive,
                EffectValue = 0.25f,
                SecondaryValue = -1,
                Duration = 20f,
                Element = Mechanics.Element.Meta,

                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Replace calls override the status defaults with this imprint's duration and
                    // value, with the time left starting at the full duration.
                    StatusBuilder.ApplyStatus(EffectTypeId.IncreaseDamage, self.Target, self)
                        .ReplaceDuration(self.Duration)
                        .ReplaceTimeLeft(self.Duration)
                        .ReplaceEffectValue(self.EffectValue);

                    // Attaches the stamina-cost status with value -1 from SecondaryValue instead
                    // of the -5 imprint default. Its icon is hidden so only the damage buff shows.
                    StatusBuilder.ApplyStatus(EffectTypeId.StaminaCostDebuff, self.Target, self)
                        .ReplaceEffectValue(self.SecondaryValue)
                        .ReplaceDuration(self.Duration)
                        .ReplaceTimeLeft(self.Duration)
                        .isIconHidden = true;

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });


            // Rank 2: 35% damage with a -2 stamina cost per qualifying strike, for the same 20
            // duration.
            repo.AddImprint(EffectTypeId.DamageIncreaseForStamina2, new EffectImprint(
                EffectKind.DamageBuff)
            {
                Targeting = Mechanics.EffectTargeting.Producer,
                Category = EffectCategory.Positive,
                EffectValue = 0.35f,
                SecondaryValue = -2,
                Duration = 20f,
                Element = Mechanics.Element.Meta,

                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    StatusBuilder.ApplyStatus(EffectTypeId.IncreaseDamage, self.Target, self)
                        .ReplaceDuration(self.Duration)
                        .ReplaceTimeLeft(self.Duration)
                        .ReplaceEffectValue(self.EffectValue);

                    StatusBuilder.ApplyStatus(EffectTypeId.StaminaCostDebuff, self.Target, self)
                        .ReplaceEffectValue(self.SecondaryValue)
                        .ReplaceDuration(self.Duration)
                        .ReplaceTimeLeft(self.Duration)
                        .isIconHidden = true;

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            // Rank 3: 50% damage with a -2.5 stamina cost, built the same way as ranks 1 and 2.
            repo.AddImprint(EffectTypeId.DamageIncreaseForStamina3, new EffectImprint(
                EffectKind.DamageBuff)
            {
                Targeting = Mechanics.EffectTargeting.Producer,
                Category = EffectCategory.Positive,
                EffectValue = 0.5f,
                SecondaryValue = -2.5f,
                Duration = 20f,
                Element = Mechanics.Element.Meta,

                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    StatusBuilder.ApplyStatus(EffectTypeId.IncreaseDamage, self.Target, self)
                        .ReplaceDuration(self.Duration)
                        .ReplaceTimeLeft(self.Duration)
                        .ReplaceEffectValue(self.EffectValue);

                    StatusBuilder.ApplyStatus(EffectTypeId.StaminaCostDebuff, self.Target, self)
                        .ReplaceEffectValue(self.SecondaryValue)
                        .ReplaceDuration(self.Duration)
                        .ReplaceTimeLeft(self.Duration)
                        .isIconHidden = true;

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
        }
    }
}
