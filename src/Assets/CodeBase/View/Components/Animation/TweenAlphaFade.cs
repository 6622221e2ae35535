/*
 * Tweens the alpha of a set of sprites to a target over a given time using LeanTween.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace Assets.CodeBase.View.Components.Animation
{
    public class TweenAlphaFade : ControllerBase
    {
        public SpriteRenderer[] Sprites;

        protected override void OnAwake()
        {
            base.OnAwake();
            
            // A null or empty list falls back to the SpriteRenderer on this object.
            if (Sprites.IsNullOrEmpty())
                Sprites = new[] { GetComponent<SpriteRenderer>() };
        }

        public void Fade(float to, float seconds)
        {
            foreach (var sprite in Sprites)
            {
                // Each sprite's GameObject gets its own tween with the same target and duration.
                LeanTween.alpha(sprite.gameObject, to, seconds);
            }
        }
    }
}
