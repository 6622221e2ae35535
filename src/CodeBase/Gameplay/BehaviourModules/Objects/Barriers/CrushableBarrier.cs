/*
 * Plays a crush animation on request, then destroys the barrier's game object once AnimationLength
 * has passed.
 */
using Assets.CodeBase.View.Controllers;
using Common;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Barriers
{
    public class CrushableBarrier : ControllerBase
    {
        public Animator Animator;

        public string TriggerName = "Crush";
        public float AnimationLength = .5f;
        
        private int _crushTriggerHash;

        protected override void OnAwake()
        {
            base.OnAwake();

            // The trigger hash is computed once here, so changing TriggerName after Awake has no
            // effect.
            _crushTriggerHash = Animator.StringToHash(TriggerName);
        }

        public void Crush()
        {
            Animator.SetTrigger(_crushTriggerHash);
            
            // The delay runs as a coroutine on this component, and the object is removed when the
            // delay completes.
            Delay.WithCoroutineFor(AnimationLength, this)
                .Done(() => Destroy(gameObject));
        }
    }
}
