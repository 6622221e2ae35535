/*
 * Spawns an effect prefab under the enemy's nailed transform and remembers any chromatic
 * aberration settings inside it. When the enemy is destroyed, those settings are disabled and
 * reapplied, so the aberration does not outlast the enemy.
 */
using CodeBase.Common;
using Assets.CodeBase.Infrastructure;
using UnityEngine;
using View.TechArt.PostProcessing.ChromaticAberration;

namespace CodeBase.Gameplay.BehaviourModules.Midgets
{
    public class ConsumeEnergyFx : EnemyDependant
    {
        public GameObject FxPrefab;

        private ChromaticAberrationSettings _aberration;

        public void CreateFx()
        {
            var fx = Injected.Instantiate(FxPrefab, Parent.NailedTransform);
            _aberration = fx.GetComponentInChildren<ChromaticAberrationSettings>();
        }

        protected override void OnDestroying()
        {
            base.OnDestroying();
            
            // Unity's null check covers both cases: CreateFx was never called, or the effect
            // object is already gone.
            if (!_aberration) 
                return;
            
            _aberration.Enabled = false;
            _aberration.UpdateEnabled();
        }
    }
}
