/*
 * Each time it is enabled, waits FuseLength, fires an end trigger on the animator, then
 * deactivates the object after AnimationTime. Because enabling again restarts the cycle, the
 * object can be reused.
 */
using Assets.CodeBase.View.Controllers;
using Common;
using UnityEngine;
using UnityEngine.Serialization;

namespace CodeBase.View.Components
{
    public class SelfDeactivateAnimated : ControllerBase
    {
        public float FuseLength = 0.1f;
        public float AnimationTime = 0.1f;

        public Animator Animator;
        public string TriggerName = "End";

        private int _endTriggerHash;

        protected override void OnAwake()
        {
            base.OnAwake();

            // Hashes the trigger name once, so the delayed step sets the trigger by id.
            _endTriggerHash = Animator.StringToHash(TriggerName);
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            Delay.WithCoroutineFor(FuseLength, this)
                .Done(BeforeDeactivateGameObject);
        }

        public void SetFuseTime(float time) => FuseLength = time;

        public void Rewind()
        {
            // Clears a pending trigger and rebinds the animator, which returns it to its default
            // values before the object is shown again.
            Animator.ResetTrigger(TriggerName);
            Animator.Rebind();
        }

        private void BeforeDeactivateGameObject()
        {
            // With no animation time the object is destroyed rather than deactivated, so it cannot
            // be enabled again.
            if (AnimationTime <= 0)
            {
                Destroy(gameObject);
                return;
            }

            Animator.SetTrigger(_endTriggerHash);
            Delay.WithCoroutineFor(AnimationTime, this)
                .Done(() => gameObject.SetActive(false));
        }
    }
}
