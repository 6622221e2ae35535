/*
 * When the player produces a parry effect, applies every effect listed in the equipped offhand's
 * EffectsOnParry, with the player as both source and target.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Items.Offhands;
using Assets.CodeBase.View.Controllers.Gear;
using Entitas;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Infrastructure.Injection;

namespace Gameplay.Combat.Parry.Systems
{
    public class PlayShieldEffectsOnParrySystem : ReactiveSystem<EffectEntity>
    {
        private readonly LazyResolve<GearController> _gear;

        public PlayShieldEffectsOnParrySystem(EffectContext effects, LazyResolve<GearController> gear) : base(effects) =>
            _gear = gear;

        protected override ICollector<EffectEntity> GetTrigger(IContext<EffectEntity> context) => 
            context.CreateCollector(EffectMatcher.Parry.Added());

        /// <summary>
        /// Parry effects with no producer, or produced by anyone other than Player.Get, are
        /// skipped.
        /// </summary>
        protected override bool Filter(EffectEntity entity) => 
            entity.isParry && entity.hasProducer && entity.Producer == Player.Get;

        protected override void Execute(List<EffectEntity> entities)
        {
            foreach (var parryEffect in entities) 
                PlayOnParryEffectsOnShield(parryEffect.Producer);
        }

        private void PlayOnParryEffectsOnShield(IAffectable affectable)
        {
            Offhand shield = _gear.Value.Offhand;
            // With no offhand equipped, or a null or empty EffectsOnParry list, the parry applies
            // nothing.
            if (shield == null || shield.EffectsOnParry.IsNullOrEmpty())
                return;

            // The list is applied once per parry, so two parries in one batch apply it twice.
            foreach (EffectDescription description in shield.EffectsOnParry)
                description.AsEffect(affectable, affectable, true);
        }
    }
}
