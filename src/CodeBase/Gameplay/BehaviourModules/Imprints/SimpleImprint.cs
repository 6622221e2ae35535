/*
 * Attaches a behaviour module of type T to the minion's game object through the injecting
 * component factory, then adjusts it before returning it.
 */
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.View.Controllers.Enemies;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Imprints
{
    public class SimpleImprint<T> : BehaviuorImprint where T : BehaviourModule
    {
        public float Cooldown = 0f;
        public bool InitiallyOnCooldown;

        public override IBehaviour PrintTo(MinionController minionController)
        {
            var behaviour = AddBehaviourComponent(minionController);
            
            // An AutoAttack behaviour gets a fresh list of four parry check durations of 0.2 each,
            // replacing whatever it had.
            if(behaviour is AutoAttack autoAttack)
                autoAttack.ParryCheckDurations = new ()
                    { 0.2f, 0.2f, 0.2f, 0.2f };
            
            // When InitiallyOnCooldown is set, the new behaviour starts by rewinding its cooldown.
            if (InitiallyOnCooldown) 
                behaviour!.RewindupCooldown();

            return behaviour;
        }

        /// <summary>
        /// This is virtual, so subclasses can change how the component is created.
        /// </summary>
        protected virtual T AddBehaviourComponent(MinionController minionController)
        {
            return Assets.CodeBase.Infrastructure.Injected.AddInjectedComponent<T>(minionController.gameObject);
        }
    }
}
