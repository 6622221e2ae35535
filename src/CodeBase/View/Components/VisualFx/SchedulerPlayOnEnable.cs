/*
 * Plays the attached Scheduler after DelayTime each time the object becomes active. On disable it
 * clears the sprite and drops any pending delay.
 */
using Assets.CodeBase.Common;
using CodeBase.Common;
using Common;
using UnityEngine;
using View.Components.VisualFx.Schedules;

namespace CodeBase.View.Components.VisualFx
{
    [RequireComponent(typeof(Scheduler))]
    public class SchedulerPlayOnEnable : MonoBehaviour
    {
        public FloatValue DelayTime = new(0);

        public Scheduler Scheduler;
        public SpriteRenderer SpriteRenderer;

        private DelayToken _delayed;
        /// <summary>
        /// OnEnable runs before Start on the first activation; this flag lets only Start handle
        /// that first run, so the delay is started once.
        /// </summary>
        private bool _started;

        void Start()
        {
            _started = true;
            StartDelay();
        }

        void Reset()
        {
            Scheduler = GetComponent<Scheduler>();
            SpriteRenderer = GetComponent<SpriteRenderer>();
        }
    

        private void OnEnable()
        {
            if (_started)
            {
                StartDelay();
            }
        }

        private void StartDelay() => _delayed = Delay.For(DelayTime.Value(), OnDelayed);

        private void OnDelayed()
        {
            _delayed = null;
            Scheduler.Play();
        }

        void OnDisable()
        {
            // Blanking the sprite stops the last frame from showing on the next enable during the
            // delay.
            SpriteRenderer.sprite = null;
            _delayed.SafeDestroy();
            _delayed = null;
        }
    }
}
