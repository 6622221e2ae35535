/*
 * Acts as an effect that only activates its object and calls afterPlayed after AnimationDuration
 * seconds. Both play methods behave the same, and the positional overloads inherited from VisualFx
 * reposition first.
 */
using System;
using UnityEngine;

namespace View.Components.VisualFx
{
    public class PlaceholderVisualFx : VisualFx
    {
        public float AnimationDuration;

        public override void PlayWithChildren(Action afterPlayed = null)
        {
            gameObject.SetActive(true);
            Common.Delay.WithCoroutineFor(AnimationDuration, this, () => { afterPlayed?.Invoke(); });
        }

        public override void Play(Action afterPlayed = null)
        {
            gameObject.SetActive(true);
            Common.Delay.WithCoroutineFor(AnimationDuration, this, () => { afterPlayed?.Invoke(); });
        }
    }
}
