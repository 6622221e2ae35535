/*
 * Spawns every listed effect at EffectPosition when the parent monster is killed. The effects are
 * credited to the producer given by SetProducer, or to the environment producer by default. The
 * handler is attached to the parent's MonsterKilled event on start and stays attached until
 * CleanUp removes it.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using CodeBase.Gameplay.BehaviourModules;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;

namespace CodeBase.Gameplay.Common.Behaviours
{
    public class ApplyEffectOnKilled : EnemyDependant
    {
        public List<EffectDescription> Effects;
        public UnityEngine.Transform EffectPosition;
        
        private IAffectable _producer;

        protected override void OnStart()
        {
            base.OnStart();
            Parent.MonsterKilled += ApplyEffects;
        }

        public void SetProducer(IAffectable producer)
        {
            _producer = producer;
        }

        private void ApplyEffects(MonsterKilledArgs a)
        {
            // The event still arrives while this component is disabled or inactive, so this guard
            // keeps effects from spawning then.
            if (!enabled || !gameObject.activeInHierarchy)
                return;
            
            foreach (EffectDescription effectDescription in Effects)
            {
                CreateEffectEntity.AsEffect(effectDescription, 
                    _producer ?? EnvironmentProducer.Instance, 
                    EffectPosition.position,
                    true
                );
            }
        }

        public override void CleanUp()
        {
            base.CleanUp();
            Parent.MonsterKilled -= ApplyEffects;
        }
    }
}
