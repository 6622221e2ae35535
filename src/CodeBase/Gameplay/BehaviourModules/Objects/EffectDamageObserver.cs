/*
 * Lets other code raise the Affected UnityEvent through RaiseAffected, with a null check on the
 * event.
 */
using UnityEngine.Events;

namespace CodeBase.Gameplay.BehaviourModules.Objects
{
    public class EffectDamageObserver : EnemyDependant
    {
        public UnityEvent Affected;

        public void RaiseAffected()
        {
            Affected?.Invoke();
        }
    }
}
