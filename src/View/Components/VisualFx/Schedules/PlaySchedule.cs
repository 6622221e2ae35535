/*
 * Serialized schedule settings handed to a ScheduledPlayer; PlayOnAwake decides whether schedulers
 * start on their own.
 */
using System;
using System.Collections.Generic;

namespace View.Components.VisualFx.Schedules
{
    [Serializable]
    public class PlaySchedule
    {
        public bool PlayOnAwake;
        public bool Looping;
        public string Id;
        public List<float> Delays = new List<float>();
    }
}
