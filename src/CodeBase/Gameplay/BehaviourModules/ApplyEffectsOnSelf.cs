/*
 * On start, creates each listed effect with the owning monster as both producer and target.
 * base.OnStart runs first because it resolves the parent controller that Monster reads from.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;

namespace CodeBase.Gameplay.BehaviourModules
{
    public class ApplyEffectsOnSelf : EnemyDependant
    {
        public List<EffectDescription> Effects;
        
        protected override void OnStart()
        {
            base.OnStart();

            foreach (EffectDescription effect in Effects)
            {
                CreateEffectEntity.AsEffect(effect, Monster, Monster, true);
            }
        }
    }
}
