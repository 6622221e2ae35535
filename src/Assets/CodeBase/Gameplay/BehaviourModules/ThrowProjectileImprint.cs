/*
 * Inspector-configured imprint that adds a ThrowProjectiles module to a minion once the
 * SimpleImprint base has created it. It then copies the launch type, force range, speeds, on-reach
 * effect, prefab, start transform, stamina damage on block and animation index onto the component.
 * The Range attributes only limit the inspector sliders, so values set from code are not clamped.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Enemies.Imprints;
using CodeBase.Gameplay.BehaviourModules.Imprints;
using Gameplay.EffectProcessing;
using Gameplay.Projectiles;
using Gameplay.Projectiles.Views;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.CodeBase.Gameplay.BehaviourModules
{
    public class ThrowProjectileImprint : SimpleImprint<ThrowProjectiles>
    {
        public LaunchType LaunchType;
        [Range(0, 1000f)] public float MinThrowForceX;
        [Range(0, 1000f)] public float MaxThrowForceX;
        [Range(0, 1000f)] public float MinThrowForceY;
        [Range(0, 1000f)] public float MaxThrowForceY;
        
        [Range(0, 100)] public float LinearSpeed;
        [Range(0, 200f)] public float LinearAngularVelocity;

        public EffectTypeId OnReachEffect;
        public float ReachEffectAoe;
        public float ReachEffectValue;
        public float ReachEffectDuration;
        public float ReachEffectPeriod;

        public string ProjectilePrefPath;
        public Projectile ProjectilePrefab;

        /// <summary>
        /// Default start offset (-0.8, 0.41, -1) and identity rotation, copied to the component as
        /// they are.
        /// </summary>
        public Vector3 StartPos = new Vector3(-0.8f, 0.41f, -1);
        public Quaternion StartRotation = Quaternion.identity;

        [Range(0, 200)] 
        [FormerlySerializedAs("PoiseDamageOnBlock")]
        public int StaminaDamageOnBlock;
        public int AbilityAnimationIndex = 1;

        protected override ThrowProjectiles AddBehaviourComponent(MinionController minionController)
        {
            ThrowProjectiles component = base.AddBehaviourComponent(minionController);

            component.LaunchType = LaunchType;

            component.ReachEffectAoe = ReachEffectAoe;
            component.ReachEffectValue = ReachEffectValue;
            component.ReachEffectDuration = ReachEffectDuration;
            component.ReachEffectPeriod = ReachEffectPeriod;
            
            component.MinThrowForceX = MinThrowForceX;
            component.MinThrowForceY = MinThrowForceY;
            component.MaxThrowForceX = MaxThrowForceX;
            component.MaxThrowForceY = MaxThrowForceY;
            component.LinearSpeed = LinearSpeed;
            component.LinearAngularVelocity = LinearAngularVelocity;
            // Cooldown comes from the imprint base, not from a field declared in this class.
            component.Cooldown = Cooldown;
            component.OnReachEffect = OnReachEffect;
            component.ProjectilePref = ProjectilePrefab;
            component.StartPos = StartPos;
            component.StartRotation = StartRotation;
            component.StaminaDamageOnBlock = StaminaDamageOnBlock;
            component.AbilityAnimationIndex = AbilityAnimationIndex;

            return component;
        }
    }
}
