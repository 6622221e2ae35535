/*
 * Inspector data for SpriteFxScheduledPlayer: in the round whose delay index equals DelayIndex,
 * each FramePause holds frame Index for Duration seconds.
 */
using System;
using System.Collections.Generic;

namespace View.Components.VisualFx.Schedules
{
    [Serializable]
    public class DelayRoundFramePauses
    {
        public int DelayIndex;
        public List<FramePause> FramePauses;
    }
    
    [Serializable]
    public class FramePause
    {
        public int Index;
        public float Duration;
    }
}
