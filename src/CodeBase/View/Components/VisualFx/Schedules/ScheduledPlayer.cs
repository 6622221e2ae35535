/*
 * Base state machine that plays an effect on a schedule of delays. Play walks Delays: wait
 * Delays[i], enter PlayingState, and when a subclass calls AfterPlayingState, move to the next
 * delay, loop to the first if Looping, or Stop and resolve the Play promise. Terminate clears
 * IsActive and passes the pending delay coroutine to Delay.Terminate; its promise resolves at once
 * unless a play step is running, in which case AfterPlayingState resolves it.
 */
using View.Components.VisualFx.Schedules;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Common;
using System;
using UnityEngine;
using RSG;

namespace CodeBase.View.Components.VisualFx.Schedules
{
    public abstract class ScheduledPlayer
    {
        public bool IsActive { get; private set; }

        private PlaySchedule _schedule;

        protected int CurrentDelayIndex;

        private Promise _playingPromise;

        public ScheduledPlayerState State;

        private Promise _terminatingPromise;
        private Coroutine _delayCoroutine;

        protected ScheduledPlayer(PlaySchedule schedule)
        {
            _schedule = schedule;
            // An empty or missing delay list becomes a single zero delay, so every cycle has one
            // immediate play step.
            if (_schedule.Delays.IsNullOrEmpty())
            {
                _schedule.Delays = new List<float>() { 0f };
            }
        }
        public IPromise Play()
        {
            _playingPromise = new Promise();
            ResetIntoActive();
            DelayState();
            return _playingPromise;
        }

        public void Stop()
        {
            IsActive = false;
            
            if (_playingPromise is {CurState: not PromiseState.Resolved}) 
                _playingPromise.Resolve();
            
            _playingPromise = null;
        }

        public virtual IPromise Terminate()
        {
            if (!IsActive)
                return Promise.Resolved();
            
            IsActive = false;

            Delay.Terminate(_delayCoroutine);
            _delayCoroutine = null;
            _terminatingPromise = new Promise();

            if (State != ScheduledPlayerState.Playing)
            {
                ReportTerminated();
            }

            State = ScheduledPlayerState.Terminating;
            return _terminatingPromise;
        }


        /// <summary>
        /// Takes effect at the next delay lookup; CurrentDelayIndex is not reset, so the new list
        /// is read from the current position.
        /// </summary>
        public void ChangeSchedule(PlaySchedule newSchedule)
        {
            _schedule = newSchedule;
        }


        public virtual void ResetIntoActive()
        {
            IsActive = true;
            CurrentDelayIndex = 0;
        }

        /// <summary>
        /// Unlike Stop, leaves any pending promises as they are and returns the state to None.
        /// </summary>
        public void ResetState()
        {
            IsActive = false;
            DestroyActiveDelay();
            CurrentDelayIndex = 0;
            State = ScheduledPlayerState.None;
        }
        private void DelayState()
        {
            State = ScheduledPlayerState.Delay;
            // Example: Delays [0.5, 1] without Looping waits 0.5 s, plays, waits 1 s, plays, then
            // calls Stop.
            Delay.WithCoroutineFor(_schedule.Delays[CurrentDelayIndex], out _delayCoroutine).Done(AfterDelay);
        }

        /// <summary>
        /// IsActive false here means Terminate ran during the delay, so no play step starts.
        /// </summary>
        protected void AfterDelay()
        {
            State = ScheduledPlayerState.AfterDelay;
            if (!IsActive)
                return;
            
            PlayingState();
        }

        /// <summary>
        /// Subclasses must eventually call AfterPlayingState, or the schedule never advances.
        /// </summary>
        protected virtual void PlayingState()
        {
            State = ScheduledPlayerState.Playing;
        }

        protected void AfterPlayingState()
        {
            State = ScheduledPlayerState.AfterPlaying;
            if (!IsActive)
            {
                ReportTerminated();
                return;
            }

            CurrentDelayIndex++;
            if (CurrentDelayIndex < _schedule.Delays.Count)
            {
                DelayState();
            }
            else
            {
                if (_schedule.Looping)
                {
                    CurrentDelayIndex = 0;
                    DelayState();   
                }
                else
                {
                    Stop();
                }
            }
        }

        /// <summary>
        /// Resolves only a pending promise, so the several paths that report termination resolve it
        /// at most once.
        /// </summary>
        protected void ReportTerminated()
        {
            if (_terminatingPromise is {CurState: not PromiseState.Resolved}) 
                _terminatingPromise?.Resolve();
        }

        private void DestroyActiveDelay()
        {
            Delay.Terminate(_delayCoroutine);
            _delayCoroutine = null;
        }
    }
}
