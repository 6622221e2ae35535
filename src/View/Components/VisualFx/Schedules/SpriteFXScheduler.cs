/*
 * Scheduler for a SpriteFX. During awake it builds a SpriteFxScheduledPlayer from its schedule,
 * sprite effect and per-round frame pauses, and it starts playing on every enable when the
 * schedule sets PlayOnAwake. Duration reads and writes the animation length for the whole sprite
 * hierarchy.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.View.Components;
using Common.Extensions;
using UnityEngine;

namespace View.Components.VisualFx.Schedules
{
    [RequireComponent(typeof(SpriteFX))]
    public class SpriteFxScheduler : Scheduler
    {
        public SpriteFX SpriteFX;
        [Tooltip("Delay index is 0-based")]
        public List<DelayRoundFramePauses> DelayRoundFramePauses;

        public float Duration {
            get
            {
                // Returns 0 with no SpriteFX; a parent with no frames reports the duration of its
                // first child-only SpriteFX instead.
                if (!SpriteFX)
                    return 0;

                if (SpriteFX.TotalFrameCount == 0)
                {
                    var spriteFxes = SpriteFX.GetComponentsInChildrenOnly<SpriteFX>();
                    if (spriteFxes.Any())
                        return spriteFxes.First().Duration;
                }

                return SpriteFX.Duration;
            }
            set
            {
                SpriteFX.Duration = value;
                var childFxes = SpriteFX.GetComponentsInChildren<SpriteFX>();
                foreach (var fx in childFxes)
                {
                    fx.Duration = value;
                }
            }
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            // Runs after base.OnAwake, so InitialSchedule is already captured. Initialize keeps an
            // existing player, so repeated calls do nothing.
            Initialize();
        }

        public void Initialize()
        {
            if (ScheduledPlayer == null)
                Initialize(new SpriteFxScheduledPlayer(Schedule, SpriteFX, DelayRoundFramePauses));
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            if (Schedule.PlayOnAwake)
                ScheduledPlayer.Play();
        }
    }
}
