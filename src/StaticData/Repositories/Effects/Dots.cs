/*
 * Registers damage-over-time effect imprints in the effect repository: flat-value dots, a poison
 * that deals a fraction of current HP, amplify/enchant/player-only variants from the status
 * builder, and hand-written burn, frost and bleed dots that also apply stat penalties. Each dot's
 * Affect runs only on the initiator entity, creates one damage affection tagged as effect damage,
 * and returns this effect's id as processed. Burn, frost and bleed also look for a stat-changed
 * affection already linked to the same effect id, so later ticks reuse it instead of adding new
 * ones. Penalty sizes come from threshold tables in the Repo.Effects configs, resolved by
 * StatusChange.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using CodeBase.Gameplay.EffectProcessing.Common;
using CodeBase.StaticData.Repositories.Effects;
using Assets.CodeBase.StaticData;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.EffectProcessing;
using Affection = Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Mechanics;
using System;
using System.Linq;
using StatusPenalty = CodeBase.Gameplay.EffectProcessing.Common.StatusPenalty;

namespace StaticData.Repositories.Effects
{
    public static class Dots
    {
        /// <summary>
        /// Resolved from the shared Entitas contexts each time it is read; passed into the Update
        /// helpers so their lookups use the same affection context.
        /// </summary>
        private static AffectionContext Affections => Contexts.sharedInstance.affection;

        public static void AddTo(Assets.CodeBase.StaticData.Repositories.EffectRepository repo)
        {
            repo.AddImprint(EffectTypeId.RadianceDot, DamageOverTime(EffectKind.RadianceDot, Element.Radiance, "Visuals/Fx/Radiance/Radiance_Dot/RadianceDotFx"));
            repo.AddImprint(EffectTypeId.Poison, DamageOverTime(EffectKind.PoisonDot, Element.Poison, "Visuals/Fx/PoisonDot/PoisonDot"));
            // Shares EffectKind.PoisonDot and the poison fx with the flat Poison dot, so
            // kind-based checks such as IsDot treat both the same. Only the damage formula
            // differs.
            repo.AddImprint(EffectTypeId.PoisonPercentage, HpPercentageDamageOverTime(EffectKind.PoisonDot, Element.Poison, "Visuals/Fx/PoisonDot/PoisonDot"));
            
            // Trailing numeric arguments are passed to the status builder unchanged. The amplify,
            // enchant and player-only rows for each status repeat the same numbers so the three
            // variants stay in step.
            repo.AddImprint(EffectTypeId.BleedAmplify, EffectBuilding.StatusBuilder.StatusAmplify(EffectKind.BleedAmplify, EffectTypeId.Bleed, 5, 1));
            repo.AddImprint(EffectTypeId.RadianceAmplify, EffectBuilding.StatusBuilder.StatusAmplify(EffectKind.RadianceAmplify, EffectTypeId.RadianceDot, 5));
            repo.AddImprint(EffectTypeId.PoisonAmplify, EffectBuilding.StatusBuilder.StatusAmplify(EffectKind.PoisonAmplify,EffectTypeId.Poison));
            repo.AddImprint(EffectTypeId.BurnAmplify,EffectBuilding.StatusBuilder.StatusAmplify(EffectKind.BurnAmplify, EffectTypeId.Burn));
            repo.AddImprint(EffectTypeId.PoisonPercentageAmplify, EffectBuilding.StatusBuilder.StatusAmplify(EffectKind.PoisonAmplify, EffectTypeId.PoisonPercentage, 30, 2, .01f, 1.5f, 30));
            // Frost variants use EffectKind.IceDamage as their kind rather than a separate amplify
            // kind.
            repo.AddImprint(EffectTypeId.FrostAmplify, EffectBuilding.StatusBuilder.StatusAmplify(EffectKind.IceDamage, EffectTypeId.Frost));
            
            // Enchant variants also pass the element of the status they amplify, e.g. Blood for
            // Bleed and Fire for Burn.
            repo.AddImprint(EffectTypeId.BloodEnchant, EffectBuilding.StatusBuilder.StatusAmplifyOnHit(EffectKind.BleedAmplify, EffectTypeId.Bleed, 5f, 1f, Element.Blood));
            repo.AddImprint(EffectTypeId.RadianceEnchant, EffectBuilding.StatusBuilder.StatusAmplifyOnHit(EffectKind.RadianceAmplify, EffectTypeId.RadianceDot, 5, 1, Element.Radiance));
            repo.AddImprint(EffectTypeId.PoisonEnchant, EffectBuilding.StatusBuilder.StatusAmplifyOnHit(EffectKind.PoisonAmplify, EffectTypeId.Poison, element: Element.Poison));
            repo.AddImprint(EffectTypeId.BurnEnchant, EffectBuilding.StatusBuilder.StatusAmplifyOnHit(EffectKind.BurnAmplify, EffectTypeId.Burn, element: Element.Fire));
            // The named element argument sits in its own parameter position, which lets the
            // remaining positional numbers follow it.
            repo.AddImprint(EffectTypeId.PoisonPercentageEnchant, EffectBuilding.StatusBuilder.StatusAmplifyOnHit(EffectKind.PoisonAmplify, EffectTypeId.PoisonPercentage, 30, 2, element: Element.Poison, .01f, 1.5f, 30));
            repo.AddImprint(EffectTypeId.FrostEnchant, EffectBuilding.StatusBuilder.StatusAmplifyOnHit(EffectKind.IceDamage, EffectTypeId.Frost, element: Element.Ice));
            
            repo.AddImprint(EffectTypeId.BleedAmplifyPlayerOnly, EffectBuilding.StatusBuilder.StatusAmplifyPlayerOnly(EffectKind.BleedAmplify, EffectTypeId.Bleed, 5, 1));
            repo.AddImprint(EffectTypeId.RadianceAmplifyPlayerOnly, EffectBuilding.StatusBuilder.StatusAmplifyPlayerOnly(EffectKind.RadianceAmplify, EffectTypeId.RadianceDot, 5));
            repo.AddImprint(EffectTypeId.PoisonAmplifyPlayerOnly,EffectBuilding.StatusBuilder.StatusAmplifyPlayerOnly(EffectKind.PoisonAmplify,EffectTypeId.Poison));
            repo.AddImprint(EffectTypeId.BurnAmplifyPlayerOnly,EffectBuilding.StatusBuilder.StatusAmplifyPlayerOnly(EffectKind.BurnAmplify,EffectTypeId.Burn));
            repo.AddImprint(EffectTypeId.PoisonPercentageAmplifyPlayerOnly,EffectBuilding.StatusBuilder.StatusAmplifyPlayerOnly(EffectKind.PoisonAmplify,EffectTypeId.PoisonPercentage, 30, 2,.01f, 1.5f, 30));
            repo.AddImprint(EffectTypeId.FrostAmplifyPlayerOnly,EffectBuilding.StatusBuilder.StatusAmplifyPlayerOnly(EffectKind.IceDamage,EffectTypeId.Frost));
            
            // Burn damage is scaled by spell power, unlike Frost and Bleed, which deal the raw
            // EffectValue. The extra side effect depends on whether the target is the player.
            repo.AddImprint(EffectTypeId.Burn, new EffectImprint(EffectKind.FireDot)
            {
                Category = EffectCategory.Negative,
                Element = Element.Fire,
                Targeting = EffectTargeting.SetsExternally,
                FxPrefabPath = "Visuals/Fx/fire/burn/burn",
                EffectValue = 1,
                PrerequisitesSatisfied = static (self, _, _, _) => self.isInitiator,
                Affect = static (self, _, _, _) =>
                {
                    // One damage affection per tick. It is linked to this effect and carries the
                    // producer and target, Effect origin, Fire element and the isEffectDamage
                    // flag.
                    Affection.CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddDamageDealt(self.EffectValue.ScaledBySpellPower(self))
                        .AddOrigin(DamageOrigin.Effect)
                        .ReplaceElement(Element.Fire)
                        .AddKind(EffectKind.Damage)
                        .isEffectDamage = true;

                    if (self.Target == Player.Get)
                    {
                        // Status(..., false) can yield null, and the ?. then makes this a no-op
                        // when the player has no Leeches status. Otherwise that status is flagged
                        // as unapplied.
                        self.Target.Status(EffectTypeId.Leeches, false)?.With(x => x.isUnapplied = true);
                        // The armor change is created only once per effect, so repeated ticks do
                        // not stack it.
                        UpdateArmorChangeWhenPlayerTarget(self, Affections);
                    }
                    else
                        UpdateSwiftnessChange(self, Affections, BurnSwiftnessChange);
                    
                    // A one-element list marking this effect id as processed for the caller.
                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });

            repo.AddImprint(EffectTypeId.Frost, new EffectImprint(EffectKind.IceDot)
            {
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                Targeting = EffectTargeting.SetsExternally,
                FxPrefabPath = "Visuals/Fx/FrostDot/FrostDot",
                EffectValue = 1,
                PrerequisitesSatisfied = static (self, _, _, _) => self.isInitiator,
                Affect = static (self, _, _, _) =>
                {
                    Affection.CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddDamageDealt(self.EffectValue)
                        .AddOrigin(DamageOrigin.Effect)
                        .ReplaceElement(Element.Ice)
                        .AddKind(EffectKind.Damage)
                        .isEffectDamage = true;

                    // A player target takes only the frost damage, with no swiftness change.
                    if(self.Target != Player.Get)
                        UpdateSwiftnessChange(self, Affections, FrostSwiftnessChange);
                    
                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
            
            // Bleed sets FxIgnoresNailedPoint, and its miss-chance penalty applies to every
            // target, the player included.
            repo.AddImprint(EffectTypeId.Bleed, new EffectImprint(EffectKind.BloodDot)
            {
                Category = EffectCategory.Negative,
                Element = Element.Blood,
                Targeting = EffectTargeting.SetsExternally,
                FxPrefabPath = "Visuals/Fx/BleedDot/EnemyBleedDot",
                EffectValue = 1,
                FxIgnoresNailedPoint = true,
                PrerequisitesSatisfied = static (self, _, _, _) => self.isInitiator,
                Affect = static (self, _, _, _) =>
                {
                    Affection.CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddDamageDealt(self.EffectValue)
                        .AddOrigin(DamageOrigin.Effect)
                        .ReplaceElement(Element.Blood)
                        .AddKind(EffectKind.Damage)
                        .isEffectDamage = true;

                    // The miss chance follows the current bleed value and replaces any earlier
                    // value linked to this effect.
                    UpdateMissChance(self, Affections, BloodDotMissChance);
                    
                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            });
        }
        
        /// <summary>
        /// Builds a generic flat dot. The Affect lambda is not static because it captures element,
        /// which is stamped onto every damage affection it creates.
        /// </summary>
        private static EffectImprint DamageOverTime(EffectKind kind, Element element, string fxPath = null) =>
            new(kind)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Negative,
                FxPrefabPath = fxPath,
                Element = element,
                PrerequisitesSatisfied = static (self, _, _, _) => self.isInitiator,
                
                // Single hit of over time effect
                Affect = (self, _, _, _) =>
                {
                    // Each tick deals exactly EffectValue, with no spell-power scaling.
                    Affection.CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddDamageDealt(self.EffectValue)
                        .AddOrigin(DamageOrigin.Effect)
                        .ReplaceElement(element)
                        .AddKind(EffectKind.Damage)
                        .isEffectDamage = true;

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            };
        
        /// <summary>
        /// Builds a percentage dot. The Affect lambda captures element, so it cannot be static.
        /// </summary>
        private static EffectImprint HpPercentageDamageOverTime(EffectKind kind, Element element, string fxPath = null) =>
            new(kind)
            {
                Targeting = EffectTargeting.SetsExternally,
                Category = EffectCategory.Negative,
                FxPrefabPath = fxPath,
                Element = element,
                PrerequisitesSatisfied = static (self, _, _, _) => self.isInitiator,
                
                // Single hit of over time effect
                Affect = (self, _, _, _) =>
                {
                    Affection.CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddDamageDealt(self.EffectValue * self.Target.CurrentHp)
                        .AddOrigin(DamageOrigin.Effect)
                        .ReplaceElement(element)
                        .AddKind(EffectKind.Damage)
                        .isEffectDamage = true;

                    return ProcessedEffectExtensions.AsProcessed(self.EffectId).AsList();
                }
            };

        /// <summary>
        /// Searches this effect's linked affections for an armor stat change. If one exists it is
        /// left untouched; otherwise a flat -2 armor change is created. The change is not flagged
        /// as a percentage, unlike the swiftness change.
        /// </summary>
        private static void UpdateArmorChangeWhenPlayerTarget(EffectEntity self, AffectionContext affections)
        {
            AffectionEntity statChangedAffection = affections
                .GetEntitiesWithEffectLink(self.EffectId)
                .FirstOrDefault(x => x.hasStatChanged && x.statChanged.Stat == StatsMain.Armor);

            if(statChangedAffection is null)
                Affection.CreateAffectionEntity
                        .AsAffectionOf(self)
                        .AddProducer(self.Producer)
                        .AddTarget(self.Target)
                        .AddStatChanged(StatsMain.Armor, -2);
        }
        
        /// <summary>
        /// Computes the penalty from the effect's current value on every call. It overwrites an
        /// existing swiftness change linked to this effect, or creates one flagged as a percentage,
        /// so the change tracks the status value up or down instead of accumulating.
        /// </summary>
        private static void UpdateSwiftnessChange(EffectEntity self, AffectionContext affections, Func<float, float> statusToMove)
        {
            AffectionEntity statChangedAffection = affections
                .GetEntitiesWithEffectLink(self.EffectId)
                .FirstOrDefault(x => x.hasStatChanged && x.statChanged.Stat == StatsMain.Swiftness);
            
            var penalty = statusToMove(self.EffectValue);
            
            if(statChangedAffection is not null)
                statChangedAffection.ReplaceStatChanged(StatsMain.Swiftness, penalty);
            else
                Affection.CreateAffectionEntity
                    .AsAffectionOf(self)
                    .AddProducer(self.Producer)
                    .AddTarget(self.Target)
                    .AddStatChanged(StatsMain.Swiftness, penalty)
                    .isPercentage = true;
        }
        
        /// <summary>
        /// Follows the same replace-or-create pattern as UpdateSwiftnessChange but for MissChance,
        /// and the new affection carries no percentage flag.
        /// </summary>
        private static void UpdateMissChance(EffectEntity self, AffectionContext affections, Func<float, float> statusToMove)
        {
            AffectionEntity statChangedAffection = affections
                .GetEntitiesWithEffectLink(self.EffectId)
                .FirstOrDefault(x => x.hasStatChanged && x.statChanged.Stat == StatsMain.MissChance);
            
            var penalty = statusToMove(self.EffectValue);
            
            if(statChangedAffection is not null)
                statChangedAffection.ReplaceStatChanged(StatsMain.MissChance, penalty);
            else
                Affection.CreateAffectionEntity
                    .AsAffectionOf(self)
                    .AddProducer(self.Producer)
                    .AddTarget(self.Target)
                    .AddStatChanged(StatsMain.MissChance, penalty);
        }
        
        private static float BurnSwiftnessChange(float burnValue) =>
            StatusChange(burnValue, Repo.Effects.BurnEnemyPenaltyConfig);
        
        /// <summary>
        /// The invert flag flips the sign of the looked-up penalty for frost, whereas burn and
        /// bleed use it as stored.
        /// </summary>
        private static float FrostSwiftnessChange(float frostValue) =>
            StatusChange(frostValue,Repo.Effects.FrostEnemyPenaltyConfig,true);
        
        private static float BloodDotMissChance(float bloodDotValue) =>
            StatusChange(bloodDotValue, Repo.Effects.BleedPenaltyConfig);

        /// <summary>
        /// Walks config.Penalties in order and returns the first penalty whose ValueThreshold is at
        /// least statusValue. Thresholds must therefore be ascending, because a lower threshold
        /// placed after a higher one is never reached. Example: with thresholds 3→10 and 6→20 and
        /// MaxPenalty 30, a value of 5 gives 20 and a value of 7 gives 30. With invert set, 5 gives
        /// -20. An empty table always yields MaxPenalty.
        /// </summary>
        private static float StatusChange(float statusValue, StatusPenaltyConfig config, bool invert = false)
        {
            foreach (StatusPenalty health in config.Penalties)
            {
                if (statusValue <= health.ValueThreshold)
                    return (invert ? -1 : 1) * health.Penalty;
            }

            return (invert ? -1 : 1) * config.MaxPenalty;
        }
    }
}
