/*
 * Serializable setup for a thrown projectile. It holds a launch type, minimum and maximum
 * horizontal and vertical throw forces, linear and angular velocities, stamina damage on block,
 * the prefab, an effect on reach, and indices for animation, cast and start point.
 */
using Gameplay.EffectProcessing;
using Gameplay.Projectiles;
using Gameplay.Projectiles.Views;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs
{
    [System.Serializable]
    public class TossProjectileParams
    {
        public LaunchType LaunchType;
        public float MinThrowForceX;
        public float MaxThrowForceX;
        public float MinThrowForceY;
        public float MaxThrowForceY;
        public float LinearSpeed;
        public float LinearAngularVelocity;
        public float StaminaDamageOnBlock;
        public Projectile ProjectilePref;
        public EffectParams OnReachEffect;
        public int AbilityAnimationIndex;
        public int CastIndex;
        public int StartPointIndex;

        /// <summary>
        /// Keeps the two indices exclusive: a positive CastIndex such as 2 sets
        /// AbilityAnimationIndex to 0.
        /// </summary>
        private void ValidateCastIndex()
        {
            if (CastIndex > 0)
            {
                AbilityAnimationIndex = 0;
            }
        }
        
        /// <summary>
        /// The mirror rule: a positive AbilityAnimationIndex sets CastIndex to 0, so if both are
        /// positive, whichever check runs last decides.
        /// </summary>
        private void ValidateAbilityIndex()
        {
            if (AbilityAnimationIndex > 0)
            {
                CastIndex = 0;
            }
        }
    }
}
