/*
 * Fades a sprite's alpha up and down on a sine wave of the shared game clock, once per frame, and
 * finds the sprite on the same object if none is assigned.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace Assets.CodeBase.View.Components.Animation
{
    public class AlphaPulse : ControllerBase
    {
        public float Freq;
        public float Phase;
        public float Shift;
        public SpriteRenderer SpriteRenderer;

        protected override void OnAwake()
        {
            base.OnAwake();
            
            if (SpriteRenderer == null)
                SpriteRenderer = GetComponent<SpriteRenderer>();
        }

        public override void Update()
        {
            base.Update();

            // Alpha is 0.25 × (sin(Freq/2 · t + Phase) + Shift). With Shift = 2 it swings between
            // 0.25 and 0.75.
            SpriteRenderer.Alpha(0.25f * (Mathf.Sin(Freq / 2 * Common.Game.Time.Current + Phase) + Shift));
        }
    }
}
