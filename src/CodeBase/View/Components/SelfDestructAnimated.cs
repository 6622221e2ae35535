/*
 * Destroys its object after a fuse, first playing an end animation for AnimationTime if one is
 * set, and raises OnDestroyed just before Destroy. The fuse starts once, in OnStart.
 * DestructImmediate cuts the fuse short and runs the same ending path at once.
 */
using Common;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.Events;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Components;

namespace CodeBase.View.Components
{
    public class SelfDestructAnimated : ControllerBase, ISelfDestruct
    {
        public float FuseLength = 0.1f;
        public float AnimationTime = 0.1f;

        public Animator Animator;
        public UnityEvent OnDestroyed = new();
        public string TriggerName = "End";

        private int _endTriggerHash;
        private Coroutine _fuseCoroutine;

        protected override void OnAwake()
        {
            base.OnAwake();
            
            // Hashed once; BeforeDestroyGameObject sets the trigger by this id.
            _endTriggerHash = Animator.StringToHash(TriggerName);
        }

        protected override void OnStart()
        {
            base.OnStart();
            
            // The handle is kept so that DestructImmediate can stop the pending fuse.
            _fuseCoroutine = Delay.WithCoroutineFor(FuseLength, this, BeforeDestroyGameObject);
        }

        public void SetFuseTime(float time) => FuseLength = time;

        public void DestructImmediate()
        {
            // The handle is null when this is called before OnStart has started the fuse.
            if (_fuseCoroutine != null)
            {
                StopCoroutine(_fuseCoroutine);
            }
            
            BeforeDestroyGameObject();
        }

        private void BeforeDestroyGameObject()
        {
            // A zero or negative AnimationTime skips the trigger and destroys the object straight
            // away, still raising OnDestroyed first.
            if (AnimationTime <= 0)
            {
                OnDestroyed?.Invoke();
                Destroy(gameObject);
                return;
            }
            
            Animator.SetTrigger(_endTriggerHash);
            Delay.WithCoroutineFor(AnimationTime, this, () =>
            {
                OnDestroyed?.Invoke();
                Destroy(gameObject);
            });
        }
    }
}
