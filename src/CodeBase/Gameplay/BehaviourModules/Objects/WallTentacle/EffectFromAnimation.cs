/*
 * Public methods that spawn the configured effect at EffectPosition with the monster as producer,
 * and that destroy this object.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.WallTentacle
{
    public class EffectFromAnimation : EnemyDependant
    {
        public EffectDescription EffectDescription;
        public Transform EffectPosition;

        public void PlayEffect()
        {
            CreateEffectEntity.AsEffect(EffectDescription, producer: Monster, worldPosition: EffectPosition.position);
        }

        public void DestroyGameObject()
        {
            Destroy(gameObject);
        }
            
        private void OnDrawGizmosSelected()
        {
            if (EffectDescription == null || EffectPosition == null || EffectDescription.Effect == null || EffectDescription.Effect.Aoe < float.Epsilon)
                return;
            // Aoe is divided by 100 for the gizmo radius, so an Aoe of 150 draws a 1.5-unit
            // sphere. Missing data or a zero Aoe draws nothing.
            Gizmos.DrawWireSphere(EffectPosition.position, EffectDescription.Effect.Aoe / 100);
        }
    }
}
