/*
 * When a dodge spell is used, punishes the player for an active radiance damage-over-time status
 * by spawning an immediate radiance damage affection. The damage is the status value times a
 * penalty factor chosen from a config, which is loaded from Resources at construction. The
 * affection reuses the status's producer and target and ignores immunity.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.StaticData;
using EntityIds = Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Gameplay.EffectProcessing.Common;
using Entitas;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using UnityEngine;

namespace CodeBase.Gameplay.EffectProcessing.StatusEffects.View.Systems
{
    public class RadianceDotPenaltyOnDodge : ReactiveSystem<GameEntity>
    {
        private readonly StatusPenaltyConfig _radianceDotPenaltyConfig;
        
        public RadianceDotPenaltyOnDodge(GameContext game) : base(game)
        {
            _radianceDotPenaltyConfig = Resources.Load<StatusPenaltyConfig>("Data/StatusEffectPenalties/GleamPenaltyConfig");
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) => 
            context.CreateCollector(GameMatcher.DodgeSpellUsed.Added());

        protected override bool Filter(GameEntity entity) => true;
        /// <summary>
        /// Batched triggers are handled once per execution, and the collected entities themselves
        /// are not read.
        /// </summary>
        protected override void Execute(List<GameEntity> _)
        {
            EffectEntity radianceDot = Player.Get.Status(EntityIds.EffectKind.RadianceDot, false);
            // No radiance status on the player means no penalty.
            if (radianceDot == null)
                return;
            
            AffectionEntity affection = CreateAffectionEntity.AsAffectionOf(radianceDot)
                .AddProducer(radianceDot.Producer)
                .AddTarget(radianceDot.Target)
                .AddDamageDealt(RadianceDotPenaltyValue(radianceDot))
                .AddOrigin(DamageOrigin.Effect)
                .ReplaceElement(Element.Radiance)
                .AddKind(EntityIds.EffectKind.Damage)
                .AddFxPrefabPath("Visuals/Fx/Lightning/fx_hero_shock")
                .With(x => x.isImmunityIgnored = true);
            
            affection.isEffectDamage = true;
        }

        private float RadianceDotPenaltyValue(EffectEntity radianceDot)
        {
            // Thresholds are checked in list order and the first one at or above the value wins:
            // for example, with thresholds 3 then 5, a value of 4 takes the second entry, so the
            // damage is 4 times its Penalty.
            foreach (StatusPenalty statusPenalty in _radianceDotPenaltyConfig.Penalties)
            {
                if (radianceDot.EffectValue <= statusPenalty.ValueThreshold)
                    return radianceDot.EffectValue * statusPenalty.Penalty;
            }
            
            // Values above every threshold use MaxPenalty instead.
            return radianceDot.EffectValue * _radianceDotPenaltyConfig.MaxPenalty;
        }
    }
}
