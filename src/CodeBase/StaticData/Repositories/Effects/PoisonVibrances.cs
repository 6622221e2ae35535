/*
 * Registers five effect imprints in the repository passed in. Each one acts only when its effect
 * entity is the initiator. Each checks the initiator's target for a damage-over-time status: if
 * there is none, it falls back to the repository's self vibrance, and if there is one, it consumes
 * that status by flagging it unapplied and turns its value into a stronger result. Four of the
 * five then retarget their affection to the producer and add a cooldown reset. CalculatePenalty
 * maps a dot value onto tiered resistance penalties for the radiance-break imprint.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.StaticData.Repositories.Effects;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.Entitas;
using CodeBase.Common.Extensions;
using CodeBase.Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Gameplay.EffectProcessing.Statuses;
using Mechanics;
using StaticData.Repositories.Effects;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;
using EntityIds = Assets.CodeBase.StaticData.EntityIds;

namespace CodeBase.StaticData.Repositories.Effects
{
    public class PoisonVibrances
    {
        /// <summary>
        /// Each Affect lambda captures repo, so the imprints keep calling this same repository when
        /// they run later.
        /// </summary>
        public static void AddTo(EffectRepository repo)
        {           
            // Poison cloud reaction: it reads a fire dot on the target and spawns a separate
            // PoisonCloud effect from it.
            repo.AddImprint(EntityIds.EffectTypeId.PoisonCloudVibrance, new EffectImprint(EffectKind.PoisonVibrance)
            {
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 6,
                Category = EffectCategory.Negative,
                Element = Element.Poison,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Looks up the fire damage-over-time status on the initiator's target; whether
                    // it is null chooses the branch.
                    var fireDot = initiator.Target.Status(EffectKind.FireDot);

                    if (fireDot == null)
                    {
                        // With no fire dot present, the repository builds the fallback vibrance
                        // for self and the initiator instead.
                        repo.CreateSelfVibrance(self, initiator);
                    }
                    else
                    {
                        // Setting isUnapplied is how this branch consumes the fire dot; the poison
                        // imprints below consume the poison dot the same way.
                        fireDot.isUnapplied = true;
                        // The affection is pointed back at the producer and carries a cooldown
                        // reset tied to self.SpellLink.
                        self.AsAffectionOf()
                            .ReplaceTarget(self.Producer)
                            .AddCooldownReset(self.SpellLink);

                        // Spell-power-scaled base plus the fire dot value, capped at 20. If
                        // scaling leaves the base at 6, a fire dot of 35 gives 6 + 20 = 26, and a
                        // fire dot of 12 gives 18.
                        var effectValue = self.EffectValue.ScaledBySpellPower(self) + Mathf.Min(fireDot.EffectValue, 20);
                        var worldPosition = initiator.WorldPosition;
                        var producer = self.Producer;
                        
                        // The cloud is a new effect entity placed at the initiator's world
                        // position and produced by the same producer, with the combined value.
                        CreateEffectEntity.AsEffect(
                            EffectDescription.FromId(EffectTypeId.PoisonCloud),
                            producer,
                            true,
                            worldPosition,
                            effectValue, 0);

                        initiator.PlayRippleFx();
                    }

                    // Both branches report this effect id as processed, wrapped in a one-item
                    // list.
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Registered under the poison-gold id but built with the RadianceVibrance kind,
            // Radiance element and a positive category; it converts a poison dot into dropped
            // gold.
            repo.AddImprint(EntityIds.EffectTypeId.PoisonGoldVibrance, new EffectImprint(EffectKind.RadianceVibrance)
            {
                Targeting = EffectTargeting.SetsExternally,
                EffectValue = 1,
                Category = EffectCategory.Positive,
                Element = Element.Radiance,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var poisonDot = initiator.Target.Status(EffectKind.PoisonDot);
                
                    if (poisonDot == null)
                    {
                        repo.CreateSelfVibrance(self, initiator);
                    }
                    else
                    {
                        // Gold is seven per point of dot value, truncated by the int cast: a dot
                        // value of 3.9 gives 27.3, which becomes 27. It is read before the dot is
                        // flagged unapplied.
                        var goldLoootAmount = (int)(poisonDot.EffectValue * 7);
                        poisonDot.isUnapplied = true;
                        self.AsAffectionOf()
                            .ReplaceTarget(self.Producer)
                            .AddCooldownReset(self.SpellLink);
                
                        var worldPosition = initiator.WorldPosition;
                        "Visuals/Fx/gold/goldSplash".AsEffectFx(worldPosition);
                        
                        // A loot container is taken from the shared pool and drops the gold at the
                        // floor position nearest the initiator.
                        EnemyPackController.GoldLootContainerPool.Get().Drop(worldPosition.NearestFloorPosition(), goldLoootAmount, true, false);    
                        initiator.PlayRippleFx();
                    }
                
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Consumes a poison dot to restore stamina to the producer and to grant or extend a
            // poison damage increase on it.
            repo.AddImprint(EntityIds.EffectTypeId.PoisonBuffVibrance, new EffectImprint(EffectKind.PoisonVibrance)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Poison,
                EffectValue = 15,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var poisonDot = initiator.Target.Status(EffectKind.PoisonDot);
                
                    if (poisonDot == null)
                    {
                        repo.CreateSelfVibrance(self, initiator);
                    }
                    else
                    {
                        // Stamina is four per dot point, so a dot value of 5 restores 20.
                        var staminaAmount = 4 * poisonDot.EffectValue;
                        // The producer is both source and target of the stamina change; its fx
                        // path and value are overwritten right after creation.
                        var staminaPenalty = CreateEffectEntity.AsInitiatorEffect(Simple.StaminaChange(), self.Producer, self.Producer);
                        staminaPenalty
                            .ReplaceAffectionFxPrefabPath("Visuals/Fx/SpellFxs/FX_stamina_restore")
                            .ReplaceEffectValue(staminaAmount);
                        
                        Assets.CodeBase.Common.Game.Sound.PlayOnce("Common/SoundFx/spells/spell_radiance");
                        
                        // Looks for an AddPoisonDmgIncrease status already on the producer,
                        // matched also against self.Prototype.
                        var damageBuff = self.Producer.Status(EffectTypeId.AddPoisonDmgIncrease, self.Prototype, true);
                        // Buff length is 2.5 per dot point: a dot value of 4 gives 10.
                        var totalDuration = 2.5f * poisonDot.EffectValue;
                        
                        if (damageBuff == null)
                        {
                            // New buff: its value is 30% of the player's damage as calculated at
                            // this moment, and time left and duration are both set to the total.
                            EffectDescription
                                .FromId(EffectTypeId.AddPoisonDmgIncrease)
                                .ApplyStatus(
                                    self.Producer, 
                                    self.Producer, 
                                    self.EffectId)
                                .ReplaceEffectValue(0.3f * Player.Get.CalculateDamage())
                                .AddTimeLeft(totalDuration)
                                .AddDuration(totalDuration);
                        }
                        else if (damageBuff.TimeLeft <= totalDuration)
                        {
                            // An existing buff is refreshed only when its remaining time is at
                            // most the new total, so a longer one is never shortened; its value
                            // stays as first applied.
                            damageBuff.ReplaceTimeLeft(totalDuration);
                            damageBuff.ReplaceDuration(totalDuration);
                        }

                        // The attack-up fx needs the producer's Appearance transform, so it is
                        // skipped when there is none.
                        if (self.Producer.Appearance != null)
                            "Visuals/Fx/SpellFxs/FX_attack_up".AsEffectFx(self.Producer.Appearance.transform.position);
                        
                        self.AsAffectionOf()
                            .ReplaceTarget(self.Producer)
                            .AddCooldownReset(self.SpellLink);
                        
                        // The dot is flagged only here, after its value has fed both the stamina
                        // amount and the buff duration.
                        poisonDot.isUnapplied = true;
                        Assets.Entitas.CreateEntity.AsCameraShake();
                        initiator.PlayRippleFx();
                    }
                
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Consumes a poison dot on the target to lower the target's radiance resistance for
            // 30, with deeper cuts for larger dots.
            repo.AddImprint(EntityIds.EffectTypeId.RadianceBreakVibrance, new EffectImprint(EffectKind.PoisonVibrance)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Poison,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var poisonDot = initiator.Target.Status(EffectKind.PoisonDot);
                
                    if (poisonDot == null)
                    {
                        repo.CreateSelfVibrance(self, initiator);
                    }
                    else
                    {
                        Assets.CodeBase.Common.Game.Sound.PlayOnce("Common/SoundFx/spells/radiance_heavy");
                        
                        var defence = initiator.Target.Status(EffectTypeId.ChangeResistRadiance);
                        // Tiers are listed in ascending threshold order, which CalculatePenalty
                        // relies on to pick the first match.
                        var penalties = new List<StatusPenalty>
                        {
                            new StatusPenalty(3, -0.05f),
                            new StatusPenalty(6, -0.08f),
                            new StatusPenalty(8, -0.13f),
                            new StatusPenalty(14, -0.20f)
                        };

                        // A dot of 5 fails threshold 3 and passes 6, giving -0.08. A dot of 14
                        // gives -0.20, and anything above 14 gets the -0.25 cap.
                        var penalty = CalculatePenalty(poisonDot.EffectValue, penalties, -0.25f);

                        if (defence == null)
                        { 
                            // With no resistance change present, a new one is applied to the
                            // target with the tier penalty, lasting 30.
                            EffectDescription
                                .FromId(EffectTypeId.ChangeResistRadiance)
                                .ApplyStatus(self.Producer, initiator.Target, self.EffectId)
                                .ReplaceEffectValue(penalty)
                                .AddTimeLeft(30)
                                .AddDuration(30);
                        }
                        else if (defence.TimeLeft <= 30)
                        {
                            // A refresh resets time to 30 and also overwrites the value with the
                            // new tier, which can make an existing penalty weaker as well as
                            // stronger.
                            defence.ReplaceTimeLeft(30);
                            defence.ReplaceDuration(30);
                            defence.ReplaceEffectValue(penalty);
                        }

                        // The weakness fx is placed at the target's Appearance, so it is skipped
                        // when the target has none.
                        if (initiator.Target.Appearance != null)
                            "Visuals/Fx/attack_down/weakness".AsEffectFx(initiator.Target.Appearance.transform.position);
                        
                        self.AsAffectionOf()
                            .ReplaceTarget(self.Producer)
                            .AddCooldownReset(self.SpellLink);
                        
                        poisonDot.isUnapplied = true;
                        Assets.Entitas.CreateEntity.AsCameraShake();
                        initiator.PlayRippleFx();
                    }
                
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            // Direct poison damage that grows with the consumed poison dot. Unlike the others, its
            // consume branch adds no cooldown reset and does not retarget to the producer.
            repo.AddImprint(EntityIds.EffectTypeId.PoisonBlast, new EffectImprint(EffectKind.PoisonDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Poison,
                EffectValue = 1,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var baseDamage = self.EffectValue;
                    var poisonDot = initiator.Target.Status(EffectKind.PoisonDot);
                
                    if (poisonDot == null)
                    {
                        repo.CreateSelfVibrance(self, initiator);
                    }
                    else
                    {
                        // Ten damage per dot point on top of the base: a base of 1 and a dot of 3
                        // gives 31 before spell-power scaling.
                        baseDamage += poisonDot.EffectValue * 10;
                        
                        poisonDot.isUnapplied = true;
                        // Producer and target are added rather than replaced, and the damage is
                        // scaled by spell power here, so the scaling applies after the dot bonus.
                        self.AsAffectionOf()
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(baseDamage.ScaledBySpellPower(self))
                            .ReplaceElement(Element.Poison)
                            .isEffectDamage = true;
                        
                        "Visuals/Fx/PoisonSlime_Exp/PoisonSlime_Exp".AsEffectFx(self.WorldPosition);
                    }
                
                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }

        /// <summary>
        /// Scans the tiers in list order and returns the penalty of the first one whose threshold
        /// is at least dotValue. An empty list, or a value above every threshold, returns maxValue,
        /// and an unsorted list would pick an earlier, wrong tier.
        /// </summary>
        internal static float CalculatePenalty(float dotValue, List<StatusPenalty> breakValues, float maxValue)
        {
            foreach (var breakValue in breakValues)
            {
                // The comparison is inclusive: a dot value exactly equal to a threshold falls into
                // that tier, so 6 gives -0.08.
                if (dotValue <= breakValue.ValueThreshold)
                    return breakValue.Penalty;
            }

            return maxValue;
        }
    }
}
