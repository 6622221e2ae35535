/*
 * Base component that wraps a ScheduledPlayer. Subclasses must supply the player through
 * Initialize before any play, stop or reset call, while the state properties read as inactive
 * before that. It keeps the schedule held at awake so ResetToInitialSchedule can restore it, and
 * exposes ResettingPromise, which that reset resolves. A schedule change terminates the player and
 * waits for its end before swapping the schedule and resetting state. Play then resumes based on
 * prior activity or PlayOnAwake, unless IsControlledExternally is set.
 */
using Assets.CodeBase.View.Controllers;
using CodeBase.View.Components.VisualFx.Schedules;
using Common;
using Common.Extensions;
using JetBrains.Annotations;
using RSG;

namespace View.Components.VisualFx.Schedules
{
    public abstract class Scheduler : ControllerBase
    {
        public PlaySchedule Schedule = new PlaySchedule();

        public PlaySchedule InitialSchedule { get; private set; }
        public bool IsPlaying => ScheduledPlayer?.State == ScheduledPlayerState.Playing;
        public ScheduledPlayerState State => ScheduledPlayer?.State ?? ScheduledPlayerState.None;
        public bool IsActive => ScheduledPlayer?.IsActive ?? false;
        public bool IsControlledExternally { get; set; }
        public ScheduledPlayer ScheduledPlayer { get; private set; }
        public Promise ResettingPromise { get; private set; }
        public bool IsResettingToInitial { get; private set; }

        protected override void OnAwake()
        {
            base.OnAwake();
            // This stores the same object reference, so later edits to Schedule's fields also
            // appear in InitialSchedule; only ChangeSchedule replacing the reference separates the
            // two.
            InitialSchedule = Schedule;
            ResettingPromise = new Promise();
        }

        public void Initialize(ScheduledPlayer scheduledPlayer)
        {
            ScheduledPlayer = scheduledPlayer;
        }

        [UsedImplicitly]
        public void Run()
        {
            Play();
        }

        [UsedImplicitly]
        public void RunDelayed(float delay)
        {
            // A zero or negative delay runs synchronously. Otherwise, the delayed run is skipped
            // if the component has been destroyed in the meantime.
            if (delay <= 0)
            {
                Run();
                return;
            }

            Common.Delay.WithCoroutineFor(delay, () =>
            {
                if(!this.IsDestroyedOrNull())
                    Run();
            });
        }

        public virtual IPromise Play()
        {
            // A resolved promise is replaced, so anyone waiting for the next reset gets a fresh
            // pending one.
            if (ResettingPromise == null || ResettingPromise.CurState == PromiseState.Resolved)
                ResettingPromise = new Promise();

            return ScheduledPlayer.Play();
        }

        public virtual IPromise TerminateAndWaitEnd()
        {
            return ScheduledPlayer.Terminate();
        }

        public virtual void Stop()
        {
            ScheduledPlayer.Stop();
        }

        public virtual void ResetState()
        {
            ScheduledPlayer.ResetState();
        }

        public void ChangeSchedule(PlaySchedule newSchedule)
        {
            Schedule = newSchedule;
            ScheduledPlayer.ChangeSchedule(newSchedule);
        }

        public void ResetIntoActive()
        {
            ScheduledPlayer.ResetIntoActive();
        }

        public void ChangeScheduleImmediatelyOnTheFly(PlaySchedule newSchedule)
        {
            // Read before terminating, so the resume decision reflects the state at the time of
            // the call.
            var wasActive = IsActive;
            TerminateAndWaitEnd()
                .Then(() => ChangeSchedule(newSchedule))
                .Then(ResetState)
                .Done(() => Resume(wasActive && !IsControlledExternally));
        }

        public void ChangeScheduleForRespawn(PlaySchedule newSchedule)
        {
            TerminateAndWaitEnd()
                .Then(() => ChangeSchedule(newSchedule))
                .Done(() =>
                {
                    ResetState();
                    // Skipped when the promise is already resolved, as happens when no Play has
                    // replaced it since the last reset.
                    if (ResettingPromise.CurState != PromiseState.Resolved)
                        ResettingPromise.Resolve();
                    
                    IsResettingToInitial = false;
                    PlayIfNeeded();
                });
        }

        private void Resume(bool when)
        {
            if (!when)
                return;

            ResetIntoActive();
            Play();
        }

        void PlayIfNeeded()
        {
            if (Schedule.PlayOnAwake && !IsControlledExternally)
            {
                ResetIntoActive();
                Play();
            }
        }

        public virtual void ResetToInitialSchedule()
        {
            // While a reset is in progress, further calls do nothing until
            // ChangeScheduleForRespawn completes and clears the flag.
            if (IsResettingToInitial)
                return;

            IsResettingToInitial = true;

            if (InitialSchedule != null)
                ChangeScheduleForRespawn(InitialSchedule);
            else
            {
                ResettingPromise.Resolve();
                IsResettingToInitial = false;
            }
        }
    }
}
