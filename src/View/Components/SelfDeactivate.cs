/*
 * Switches its own GameObject off a set delay after each enable, optionally fading it out first.
 * Every enable schedules the delay through a coroutine-based helper. When the time is up and
 * FadeTime is positive, the alpha is tweened to zero. The object is then deactivated, and any
 * SpriteRenderer color is restored so the next activation starts opaque.
 */
using Common;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace View.Components
{
    public class SelfDeactivate : ControllerBase
    {
        public float DeactivationDelay = 0.1f;
        public float FadeTime;

        protected override void OnEnabled()
        {
            base.OnEnabled();
            Delay.WithCoroutineFor(DeactivationDelay, this)
                 .Done(BeforeDeactivateGameObject);
        }

        public void SetDelay(float time)
        {
            // DeactivationDelay is read when the delay is scheduled, so a new value applies from
            // the next enable and leaves a running delay unchanged.
            DeactivationDelay = time;
        }

        private void BeforeDeactivateGameObject()
        {
            // A FadeTime of zero or less skips the tween and deactivates at once.
            if (FadeTime <= float.Epsilon)
            {
                gameObject.SetActive(false);
                return;
            }

            var spriteRenderer = GetComponent<SpriteRenderer>();
            var startColor = spriteRenderer != null ? spriteRenderer.color : Color.white;
            LeanTween.alpha(spriteRenderer != null ? spriteRenderer.gameObject : gameObject, 0, FadeTime).setOnComplete(() =>
            {
                gameObject.SetActive(false);
                if (spriteRenderer != null)
                    spriteRenderer.color = startColor;
            });
        }
    }
}
