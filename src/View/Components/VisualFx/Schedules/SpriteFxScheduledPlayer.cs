/*
 * Plays a SpriteFX hierarchy for each playing state of the base ScheduledPlayer and can pause it
 * on chosen frames per delay round. At the start of each round, pause events left from the
 * previous round are removed. The pauses listed for the current delay index are then added to
 * every SpriteFX at and below the root. When playback ends, AfterPlayingState hands control back
 * to the base class.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Components;
using CodeBase.View.Components.VisualFx.Schedules;
using Common;

namespace View.Components.VisualFx.Schedules
{
    public class SpriteFxScheduledPlayer : ScheduledPlayer
    {
        readonly SpriteFX _spriteFX;
        readonly List<DelayRoundFramePauses> _delayRoundFramePauses;

        public SpriteFxScheduledPlayer(PlaySchedule schedule, SpriteFX spriteFX, List<DelayRoundFramePauses> delayRoundFramePauses) : base(schedule)
        {
            _spriteFX = spriteFX;
            _delayRoundFramePauses = delayRoundFramePauses;
        }

        protected override void PlayingState()
        {
            base.PlayingState();

            if (!_delayRoundFramePauses.IsNullOrEmpty())
                SetupFramePausesForCurrentDelay();

            _spriteFX.PlayWithChildren(AfterPlayingState);
        }

        void SetupFramePausesForCurrentDelay()
        {
            RemoveAllFramePauses();
            // Example: an entry with DelayIndex 1 and pause {Index 3, Duration 0.5} makes every
            // sprite hold frame 3 for half a second in round 1 only; rounds without an entry run
            // with no pauses.
            var pauses = _delayRoundFramePauses.Find(x => x.DelayIndex == CurrentDelayIndex);
            if (pauses != null)
            {
                foreach (var pause in pauses.FramePauses)
                {
                    AddPauseOnFrame(pause.Index, pause.Duration);
                }
            }
        }

        void AddPauseOnFrame(int index, float pause)
        {
            var fxes = _spriteFX.GetComponentsInChildren<SpriteFX>();
            for (int i = 0; i < fxes.Length; i++)
            {
                var spriteFX = fxes[i];
                spriteFX.FrameEvents.Add(
                    new SpriteFX.FrameAndEvent()
                    .With(x => x.IsPauseEvent = true)
                    .With(x => x.FrameIndex = index)
                    .With(x => x.Event.AddListener(() => StopForDelay(spriteFX, pause))));
            }
        }

        void RemoveAllFramePauses()
        {
            var anims = _spriteFX.GetComponentsInChildren<SpriteFX>();
            foreach (var anim in anims)
            {
                anim.FrameEvents.RemoveWhere(x => x.IsPauseEvent);
            }
        }

        void StopForDelay(SpriteFX spriteFX, float pause)
        {
            spriteFX.SpriteFramePlayer.Pause();
            // The Resume delegate binds to the frame player present at this moment, so that same
            // player is resumed after the pause.
            Delay.For(pause)
                .Done(spriteFX.SpriteFramePlayer.Resume);
        }
    }
}
