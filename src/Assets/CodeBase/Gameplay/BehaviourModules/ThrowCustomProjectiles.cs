/*
 * Extends ThrowProjectiles so one component can throw differently configured projectiles from
 * several start points. ApplyParams copies a TossProjectileParams set onto the inherited fields
 * and returns the component. A caller can then run the full Act with those params, or apply them
 * and call LaunchDelayed to fire after a wait.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using Common;
using Gameplay.Scenarios;

namespace Assets.CodeBase.Gameplay.BehaviourModules
{
    public class ThrowCustomProjectiles : ThrowProjectiles
    {
        public List<UnityEngine.Transform> StartPoints;

        public void Act(TossProjectileParams projectileParams)
        {
            ApplyParams(projectileParams);
            base.Act();
        }

        /// <summary>
        /// Overwrites every listed setting, so values from an earlier call or from the imprint do
        /// not survive, and they stay in place for later throws. Returning this allows
        /// ApplyParams(p).LaunchDelayed(d).
        /// </summary>
        public ThrowCustomProjectiles ApplyParams(TossProjectileParams projectileParams)
        {
            LaunchType = projectileParams.LaunchType;
            MinThrowForceX = projectileParams.MinThrowForceX;
            MinThrowForceY = projectileParams.MinThrowForceY;
            MaxThrowForceX = projectileParams.MaxThrowForceX;
            MaxThrowForceY = projectileParams.MaxThrowForceY;
            ProjectilePref = projectileParams.ProjectilePref;
            OnReachEffect = projectileParams.OnReachEffect.EffectTypeId;
            ReachEffectAoe = projectileParams.OnReachEffect.Aoe;
            ReachEffectValue = projectileParams.OnReachEffect.Value;
            ReachEffectValueAmplification = projectileParams.OnReachEffect.ValueAmplification;
            ReachEffectPeriod = projectileParams.OnReachEffect.Period;
            ReachEffectDuration = projectileParams.OnReachEffect.Duration;
            ReachEffectElement = projectileParams.OnReachEffect.Element;
            LinearSpeed = projectileParams.LinearSpeed;
            LinearAngularVelocity = projectileParams.LinearAngularVelocity;
            StaminaDamageOnBlock = projectileParams.StaminaDamageOnBlock;
            AbilityAnimationIndex = projectileParams.AbilityAnimationIndex;
            CastIndex = projectileParams.CastIndex;
            StartPos = GetStartPosition(projectileParams.StartPointIndex);
            return this;
        }

        public void LaunchDelayed(float delay)
        {
            // A zero or negative delay fires within the same call; otherwise a coroutine run on
            // this component fires after the delay.
            if (delay <= 0)
            {
                LaunchProjectile();
                return;
            }
            
            Delay.WithCoroutineFor(delay, this).Done(LaunchProjectile);
        }

        private UnityEngine.Vector2 GetStartPosition(int pointIndex)
        {
            // An index at or beyond the count falls back to the origin; with two start points,
            // index 2 yields (0, 0).
            if (StartPoints.Count == 0 || pointIndex >= StartPoints.Count)
                return UnityEngine.Vector2.zero;
            // Takes the point's local position without z, so it is relative to that point's parent
            // transform.
            return StartPoints[pointIndex].transform.localPosition.XY();
        }
    }
}
