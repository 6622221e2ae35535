/*
 * Scheduled player that drives child SpriteFxScheduler objects as one. Each play step starts every
 * child in parallel and ends when all their Play promises resolve. Termination waits for every
 * child to finish terminating, resets their state, then resolves the group's terminate promise.
 */
using View.Components.VisualFx.Schedules;
using System.Linq;
using RSG;
using Assets.CodeBase.Common.Extensions;

namespace CodeBase.View.Components.VisualFx.Schedules
{
    public class GroupScheduledPlayer : ScheduledPlayer
    {
        private readonly SpriteFxScheduler[] _schedulers;

        public GroupScheduledPlayer(PlaySchedule schedule, SpriteFxScheduler[] schedulers) : base(schedule)
        {
            _schedulers = schedulers;
            foreach (var schedule1 in _schedulers)
            {
                schedule1.Initialize();
            }
        }

        public override void ResetIntoActive()
        {
            base.ResetIntoActive();
            _schedulers.ForEach(x => x.ResetIntoActive());
        }

        public override IPromise Terminate()
        {
            var promise = base.Terminate();
            // Resolving here covers the Playing case, where the base Terminate leaves its promise
            // pending.
            Promise.All(_schedulers.Select(x => x.TerminateAndWaitEnd())).Then(() =>
            {
                _schedulers.ForEach(x => x.ResetState());
            }).Done(ReportTerminated);

            return promise;
        }

        protected override void PlayingState()
        {
            base.PlayingState();
            
            Promise.All(_schedulers.Select(x => x.Play())).Done(AfterPlayingState);
        }
    }
}
