/*
 * Parry indicator animation with no visuals: it waits duration seconds and then hands itself to
 * the callback. CancelAnimation drops the callback and destroys the pending delay, so nothing is
 * reported after cancelling.
 */
using System;
using CodeBase.Common;
using Common;
using Gameplay.BehaviourModules.Tutorial;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.ParryIndication
{
    public class NoTimingIndication : ParryIndicatorAnimation
    {
        private DelayToken _delay;
        private Action<ParryIndicatorAnimation> _callback;

        public override void StartAnimation(float duration,
            Action<ParryIndicatorAnimation> afterAnimation)
        {
            _callback = afterAnimation;
            _delay = Delay.For(duration, AfterDelay);
        }

        private void AfterDelay()
        {
            _callback?.Invoke(this);
            // Cleared so a later cancel does not act on a delay that has already finished.
            _delay = null;
        }

        public override void CancelAnimation()
        {
            _callback = null;
            _delay.SafeDestroy();
            _delay = null;
        }
    }
}
