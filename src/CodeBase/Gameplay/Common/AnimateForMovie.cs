/*
 * Keeps the conductor in dialog mode and plays its dialog animation, either on demand or
 * repeatedly when Intervaled is set, then fires two UnityEvents after their own delays.
 */
using CodeBase.Gameplay.BehaviourModules;
using Common;
using UnityEngine.Events;

namespace CodeBase.Gameplay.Common
{
    public class AnimateForMovie : EnemyDependant
    {
        public float Interval = 2f;
        public float EventDelay = .5f;
        public float Event2Delay = .2f;
        public bool Intervaled;
        public UnityEvent Event;
        public UnityEvent Event2;

        protected override void OnStart()
        {
            base.OnStart();
            if (Intervaled)
                InvokeRepeating(nameof(Animate), 1, Interval);
            Conductor.SetInDialog(true);
        }

        public void Animate()
        {
            Conductor.PlayDialogAnimation(1);
            // Delays count from each Animate call: with the defaults, Event2 fires after 0.2 s and
            // Event after 0.5 s.
            if (Event != null)
                Delay.For(EventDelay).Done(() => Event?.Invoke());
            if (Event2 != null)
                Delay.For(Event2Delay).Done(() => Event2?.Invoke());
        }
    }
}
