/*
 * Registers gold-themed effect imprints in an EffectRepository. Each imprint pairs a
 * PrerequisitesSatisfied check with an Affect delegate, and Affect returns the processed effect
 * ids. Most imprints here fire only when the effect entity is the initiator, then act on the
 * player's gear, gold or statuses. Two status imprints build a timed status from AppliedStatus
 * through StatusBuilder. The DamageToGold block instead reacts to physical damage aimed at its
 * producer, spending gold to shrink that damage, and uses DamagePosition to place its coin fx.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.StaticData.Repositories.Effects;
using Assets.Entitas;
using Common;
using Common.Extensions;
using Entitas;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Items;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Player = Assets.CodeBase.Gameplay.Player;

namespace StaticData.Repositories.Effects
{
    public class GoldSpells
    {
        public static void AddTo(EffectRepository repo)
        {
            repo.AddImprint(EffectTypeId.ResolveRandomRing, new EffectImprint(EffectKind.GoldSpell)
            {
                Category = CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
                Targeting = EffectTargeting.Producer,
                Element = Element.Meta,

                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                    self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Candidates are occupied ring slots whose item can still ascend past level 1
                    // and whose ascension is not durable, and PickRandom chooses among them.
                    Item ring = Player.Get.GameData.GearData.Slots
                        .Where(x => !x.IsFree && x.SlotType == ItemType.Ring)
                        .Select(x => x.Item)
                        .Where(i => i.Ascension.MaxLevel > 1 && !i.Ascension.Durable)
                        .PickRandom();

                    // When a ring is picked, a new item entity carrying it and its ascension is
                    // flagged as an ascension resolve request.
                    if (ring != null)
                        CreateItemEntity.Empty()
                            .AddItem(ring)
                            .AddAscension(ring.Ascension)
                            .isAscensionResolveRequest = true;

                    // The effect is reported processed whether or not a ring was found.
                    return self.EffectId.AsProcessed().AsList();
                },
            });

            repo.AddImprint(EffectTypeId.AddItemAscensionChanceStatus, new EffectImprint(EffectKind.GoldSpell)
            {
                Category = CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
                Targeting = EffectTargeting.Producer,
                Element = Element.Meta,
                FxPrefabPath = "Visuals/Fx/Heal/heal_yellow",
                AppliedStatus = EffectDescription.FromId(EffectTypeId.AddItemAscensionChance, 60)
                    .With(x => x.Effect.Value = 0.2f),

                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                    self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The status is built with an effect value of 0.2, and the fx path is replaced
                    // so the reapplied status shows this imprint's heal fx.
                    StatusBuilder.ReapplyStatus(self.AppliedStatus, self.Producer, self.Target, self.EffectId, true)
                        .ReplaceFxPrefabPath(self.FxPrefabPath);

                    return self.EffectId.AsProcessed().AsList();
                },
            });

            // RemainsReadyAfterProcessed keeps the block usable across hits, and EffectValue caps
            // the gold spent on each damage.
            repo.AddImprint(EffectTypeId.DamageToGold, new EffectImprint
            {
                Category = CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
                Kind = EffectKind.Block,
                Targeting = EffectTargeting.Producer,
                Element = Element.Meta,
                RemainsReadyAfterProcessed = true,
                EffectValue = 10,

                PrerequisitesSatisfied = (block, affections, initiator, initiatorAffections) =>
                    initiatorAffections.OnTarget.Any(damage => 
                        damage.hasDamageDealt && damage.hasElement && damage.Element == Element.Physical && damage.Target == block.Producer),

                Affect = (block, affections, initiator, initiatorAffections) =>
                {
                    // This is the same filter as the prerequisite, re-run to get every matching
                    // damage rather than just checking whether one exists.
                    var damages = initiatorAffections.OnTarget.Where(damage =>
                        damage.hasDamageDealt && damage.hasElement && damage.Element == Element.Physical && damage.Target == block.Producer);

                    List<ProcessedEffect> processedEffects = new();

                    foreach (AffectionEntity damage in damages)
                    {
                        // With zero gold, goldSpent is 0, so the damage is unchanged and nothing
                        // is charged.
                        if (Player.Get.Inventory.Gold >= 0)
                        {
                            // With gold 7, EffectValue 10 and damage 12: goldSpent is 7, newDamage
                            // is 5 and Blocked is 7. With gold 25 and damage 4: goldSpent is 10,
                            // newDamage is clamped to 0 and Blocked is 4.
                            float goldSpent = Mathf.Min(Player.Get.Inventory.Gold, block.EffectValue);
                            float oldDamage = damage.DamageDealt;
                            float newDamage = (oldDamage - goldSpent).ZeroIfNegative();

                            damage.ReplaceDamageDealt(newDamage);
                            damage.ReplaceBlocked(Mathf.Min(goldSpent, oldDamage));
                            CreateEntity.AsEffectFx("Visuals/Fx/coins/coinsFx", DamagePosition(damage));
                            // The charge is Blocked, not goldSpent, so only gold that absorbed
                            // damage is taken, and the cast truncates any fraction.
                            Player.Get.Inventory.RemoveGold((int)damage.Blocked);
                        }

                        // Each matching damage gets its own processed entry linked to that
                        // damage's effect, even when no gold was spent.
                        processedEffects.Add(block.EffectId.AsProcessed(damage.effectLink.Id));
                    }

                    return processedEffects;
                },
            });

            repo.AddImprint(EffectTypeId.DamageToGoldStatus, new EffectImprint(EffectKind.GoldSpell)
            {
                Category = CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
                Targeting = EffectTargeting.Producer,
                Element = Element.Meta,
                EffectValue = 10,
                AppliedStatus = EffectDescription.FromId(EffectTypeId.DamageToGold, 20)
                    .With(x => x.Effect.Value = 15),
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                    self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Order matters here: reapply the status, strip its fx path if it has one,
                    // then overwrite its effect value with this imprint's EffectValue of 10, which
                    // replaces the 15 set on AppliedStatus.
                    StatusBuilder.ReapplyStatus(self.AppliedStatus, self.Producer, self.Target, self.EffectId, true)
                        .Do(x => x.RemoveFxPrefabPath(), x => x.hasFxPrefabPath)
                        .ReplaceEffectValue(self.EffectValue);
                    
                    // The fx is spawned only while the producer's appearance still exists.
                    if(!self.Producer.Appearance.IsDestroyedOrNull())
                        CreateEntity.AsEffectFx("Visuals/Fx/SpellFxs/FX_damage_to_gold", self.Producer.Appearance.transform.position);

                    return self.EffectId.AsProcessed().AsList();
                },
            });

            repo.AddImprint(EffectTypeId.ParryHintStatus, new EffectImprint(EffectKind.GoldSpell)
            {
                Category = CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
                Targeting = EffectTargeting.Producer,
                Element = Element.Meta,

                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                    self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                   // TimeLeft and Duration are both set to 60, so the hint starts at its full
                   // duration.
                   StatusBuilder.ApplyStatus(EffectTypeId.ParryHint, self.Target, self)
                        .AddTimeLeft(60)
                        .AddDuration(60);
                    
                    return self.EffectId.AsProcessed().AsList();
                },
            });

            repo.AddImprint(EffectTypeId.GiveGold, new EffectImprint(EffectKind.GiveGold)
            {
                Targeting = EffectTargeting.Producer,
                Category = CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
                Element = Element.Meta,
                EffectValue = 1,
                
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                    self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var total = self.EffectValue;
                    
                    // Pays out in ten parts spaced 0.1 apart. Each part is the step between truncated
                    // running totals, so the parts always add up to the whole amount.
                    for (int iter = 0; iter < 10; iter++)
                    {
                        // With total 25, the parts are 2, 3, 2, 3, 2, 3, 2, 3, 2, 3, summing to
                        // 25. With the default total 1, only the last part is 1.
                        int part = (int)(total * (iter + 1) / 10) - (int)(total * iter / 10);
                        // Because part is declared inside the loop, each delayed callback keeps
                        // its own value. The first payout runs at delay 0 and the last at 0.9.
                        Delay.For(iter * 0.1f, () => Player.Get.Inventory.AddGold(part));
                    }
                    
                    return self.EffectId.AsProcessed().AsList();
                },
            });
        }

        /// <summary>
        /// Prefers the damage's own world position, then the target's appearance position, for
        /// placing the coin fx.
        /// </summary>
        private static Vector3 DamagePosition(AffectionEntity blockableDamage)
        {
            if (blockableDamage.hasWorldPosition)
                return blockableDamage.WorldPosition;

            if (!blockableDamage.Target.Appearance.IsDestroyedOrNull())
                return blockableDamage.Target.Appearance.transform.position;

            // Falls back to the origin when the damage has no position and the target's appearance
            // is gone.
            return Vector3.zero;
        }
    }
}
