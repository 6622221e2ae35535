/*
 * Shows the raven's shield strength and the hits it takes. Every frame the Absorb stat drives the
 * barrier and ray shaders, and each damage event fires a Hit animation trigger.
 */
using CodeBase.Gameplay.BehaviourModules;
using Gameplay.Combat.Attacks;
using Mechanics;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill
{
    public class MasterRavenShield : EnemyDependant
    {
        private readonly int _hitHash = Animator.StringToHash("Hit");
        private readonly int _raysIntensity = Shader.PropertyToID("_RaysIntetsity");
        private readonly int _barrierIntensity = Shader.PropertyToID("_Intensity");
        public EmitEffects EmitEffects;
        public Renderer BarrierRenderer;
        public Renderer RaysRenderer;
        private bool _startingLerpFinished = false;
        public Animator ShieldAnimator;

        protected override void OnStart()
        {
            base.OnStart();
            Parent.Monster.DamageTaken += DisplayDamageOnShield;
        }
        
        public override void Update()
        {
            base.Update();
            // Effective absorption is clamped to 0..1 before use, so 1.4 shows as 1 and -0.2 as 0.
            var absorption = Mathf.Clamp01(Parent.Monster.MainStats[StatsMain.Absorb].Effective);
            SetShieldVisuals(absorption);
        }

        private void SetShieldVisuals(float absorption)
        {
            BarrierRenderer.material.SetFloat(_barrierIntensity, absorption);
            RaysRenderer.material.SetFloat(_raysIntensity, absorption);
        }

        private void DisplayDamageOnShield(TakenDamage obj)
        {
            // The hit trigger is optional; with no animator assigned, damage shows only through
            // the shader.
            if (ShieldAnimator)
            {
                ShieldAnimator.SetTrigger(_hitHash);
            }
        }
        
        public override void CleanUp()
        {
            base.CleanUp();
            // Detaches the damage handler added in OnStart.
            Parent.Monster.DamageTaken -= DisplayDamageOnShield;
        }
    }
}
