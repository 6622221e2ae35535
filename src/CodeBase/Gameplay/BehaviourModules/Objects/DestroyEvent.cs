/*
 * Raises OnDestroyEvent when Unity destroys this component's object, so destruction reactions can
 * be wired in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CodeBase.Gameplay.BehaviourModules.Objects
{
    public class DestroyEvent : MonoBehaviour
    {
        public UnityEvent OnDestroyEvent;

        private void OnDestroy()
        {
            OnDestroyEvent?.Invoke();
        }
    }
}
