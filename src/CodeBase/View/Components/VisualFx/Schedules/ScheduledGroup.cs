/*
 * Scheduler that gathers the SpriteFxScheduler components under it at Awake, strips their own play
 * settings and runs them through a GroupScheduledPlayer, so they play and terminate together.
 */
using System.Linq;
using RSG;
using View.Components.VisualFx.Schedules;
using UnityEngine;

namespace CodeBase.View.Components.VisualFx.Schedules
{
    public class ScheduledGroup : Scheduler
    {
        private SpriteFxScheduler[] _schedulers;

        protected override void OnAwake()
        {
            base.OnAwake();
            // Collected once; GetComponentsInChildren also returns this GameObject's own
            // components and skips inactive children.
            _schedulers = GetComponentsInChildren<SpriteFxScheduler>();
            DiscardChildSchedulersPlaySettings();
            Initialize(new GroupScheduledPlayer(Schedule, _schedulers));
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            if (Schedule.PlayOnAwake)
            {
                ScheduledPlayer.Play();
            }
        }

        private void DiscardChildSchedulersPlaySettings()
        {
            foreach (var schedule in _schedulers)
            {
                // Autoplay and looping are turned off and each child is marked as externally
                // controlled, so only the group's schedule starts them.
                schedule.Schedule.PlayOnAwake = false;
                schedule.Schedule.Looping = false;
                schedule.IsControlledExternally = true;
            }
        }

        public override void ResetToInitialSchedule()
        {
            foreach (var schedule in _schedulers)
            {
                schedule.ResetToInitialSchedule();
            }
            
            // Waits for every child's ResettingPromise, read after the reset calls, before
            // switching the group back to InitialSchedule.
            Promise.All(_schedulers.Select(x => x.ResettingPromise)).Done(() => ChangeScheduleForRespawn(InitialSchedule));
        }
    }
}
