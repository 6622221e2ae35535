/*
 * Exposes five parameterless methods, each firing its matching UnityEvent, so inspector-wired
 * actions can be triggered by name.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

namespace CodeBase.Gameplay.Common
{
    public class RaiseUnityEventsFromAnimation : MonoBehaviour
    {
        public UnityEvent Event1;
        public UnityEvent Event2;
        public UnityEvent Event3;
        public UnityEvent Event4;
        public UnityEvent Event5;

        /// <summary>
        /// The null-conditional invoke makes an unset event do nothing instead of throwing.
        /// </summary>
        [UsedImplicitly]
        public void RaiseEvent1() => Event1?.Invoke();
        
        [UsedImplicitly]
        public void RaiseEvent2() => Event2?.Invoke();
        
        [UsedImplicitly]
        public void RaiseEvent3() => Event3?.Invoke();
        
        [UsedImplicitly]
        public void RaiseEvent4() => Event4?.Invoke();
        
        [UsedImplicitly]
        public void RaiseEvent5() => Event5?.Invoke();
    }
}
