/*
 * Extends the hittable object with a destruction effect played when its monster dies. The effect
 * is detached from this object so it outlives it. Afterwards the object waits, may fade its
 * sprite, and then destroys both itself and the effect.
 */
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Common.Extensions;
using CodeBase.Gameplay.BehaviourModules.Objects;
using UnityEngine;
using View.Components.VisualFx;
using Common;

namespace Assets.CodeBase.Gameplay.BehaviourModules.Objects
{
    public class DestructableObject : HittableObject
    {
        public VisualFx DestroyFx;
        public float DestroyDelay;
        public float FadeOutDuration;
        public DestructableObjectTags DestructableObjectTag;

        public void PlayDestructFx()
        {
            if (IdleFx)
            {
                IdleFx.StopLoopingWithChildren();
                IdleFx.IsPlayedOnAwake = false;
            }
                
                
            if (HitFx) 
                HitFx.Terminate(false);

            if (DestroyFx == null) return;

            DestroyFx.StopLoopingWithChildren();
            
            // Unparenting keeps the effect alive if this object is destroyed, for example by the
            // base class on the next frame.
            DestroyFx.transform.SetParent(null);
            
            // In the completion callback, an already-destroyed object does nothing. An inactive
            // one is destroyed at once, because it cannot start the delay coroutine.
            DestroyFx.Play(transform.position, true, () =>
            {
                if (this.IsDestroyedOrNull())
                    return;

                if (isActiveAndEnabled == false)
                {
                    DestroyAll();
                    return;
                }

                // Fading only happens when the base class is not already set to destroy the object
                // after death.
                Delay.WithCoroutineFor(DestroyDelay, this, () =>
                {
                    if (DestroyOnMonsterSubKilled == false)
                        BeforeDestroyGameObject();
                });
            });
        }

        protected override void OnMonsterSubKilled(MonsterKilledArgs e)
        {
            base.OnMonsterSubKilled(e);
            PlayDestructFx();
        }

        public void Kill() => 
            Parent.KillMonster();

        /// <summary>
        /// With a zero FadeOutDuration or no SpriteRenderer, the object is destroyed at once.
        /// Otherwise alpha tweens from 1 to 0 before DestroyAll runs.
        /// </summary>
        private void BeforeDestroyGameObject()
        {
            if (FadeOutDuration <= Mathf.Epsilon)
            {
                DestroyAll();
                return;
            }

            var spriteRenderer = GetComponent<SpriteRenderer>();

            if (spriteRenderer == null)
            {
                DestroyAll();
                return;
            }

            LeanTween.value(gameObject, alpha =>
                    {
                        var color = spriteRenderer.color;
                        color.a = alpha;
                        spriteRenderer.color = color;
                    }, 1f, 0f, FadeOutDuration)
                .setOnComplete(DestroyAll);
        }

        /// <summary>
        /// The effect is destroyed separately because it was unparented.
        /// </summary>
        private void DestroyAll()
        {
            if (gameObject)
                Destroy(gameObject);
            if (DestroyFx.gameObject)
                Destroy(DestroyFx.gameObject);
        }
    }
}
