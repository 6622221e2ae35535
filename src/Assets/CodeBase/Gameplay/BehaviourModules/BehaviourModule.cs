/*
 * Base for enemy behaviour modules, holding the module's priority, its optional after-action delay
 * and a cooldown timed against the game clock. Subclasses override IsReady and Act. They call
 * RewindupCooldown to start a full wait, ResetCooldown to be ready at once, and DecreasePriority
 * after acting.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay.BehaviourModules;
using Mechanics;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.BehaviourModules
{
    public abstract class BehaviourModule : EnemyDependant, IBehaviour
    {
        [HideInInspector]
        public float Cooldown;
        
        /// <summary>
        /// Game time at which the current cooldown wait began.
        /// </summary>
        protected float LastCooldownSet;

        public ActionPriority Priority { get; set; }
        
        public float? AfterActionDelay { get; set; }
        /// <summary>
        /// Maps straight onto the component's enabled flag.
        /// </summary>
        public bool IsActive { get => enabled; set => enabled = value; }

        protected override void OnAwake()
        {
            Priority = ActionPriority.Medium;
            base.OnAwake();
        }

        /// <summary>
        /// A Cooldown of zero or less never blocks. Otherwise, with Cooldown 2 set at time 10, the
        /// cooldown is up from time 12 onward.
        /// </summary>
        public bool CooldownIsUp()
        {
            if (Cooldown <= 0)
            {
                return true;
            }
            
            if (Assets.CodeBase.Common.Game.Time.Current - LastCooldownSet >= Cooldown)
            {
                return true;
            }

            return false;
        }

        protected void DecreasePriority()
        {
            // Each call lowers priority one step, and it wraps back to Medium once it reaches zero
            // or below.
            Priority--;
            if (Priority <= 0)
                Priority = ActionPriority.Medium;
        }

        public void RewindupCooldown()
        {
            LastCooldownSet = Assets.CodeBase.Common.Game.Time.Current;
        }

        public void ResetCooldown()
        {
            // Backdates the start by one full Cooldown, so CooldownIsUp is true right away. It
            // uses the Cooldown value at call time, so if Cooldown grows afterwards, the
            // difference must still pass.
            LastCooldownSet = Assets.CodeBase.Common.Game.Time.Current - Cooldown;
        }

        public virtual bool IsReady()
        {
            return false;
        }

        public virtual void Act(){}

        public override string ToString()
        {
            return Parent?.Monster.TypeId + " " + GetType().Name ?? "NOT MONSTER";
        }
    }
}
