using System;
using System.Collections.Generic;
using UnityEngine;

namespace CodeBase.View.UI.Cinematics.Subtitles
{
    /// <summary>
    /// The subtitle lines of one video, each shown from Start to End seconds of playback.
    /// </summary>
    [CreateAssetMenu(fileName = "SubtitlesConfig", menuName = "Greedventory/Configs/SubtitlesConfig")]
    public class SubtitlesConfig : ScriptableObject
    {
        public List<SubtitleLine> Lines = new List<SubtitleLine>();
    }

    /// <summary>
    /// Term is the localization term of the line's text.
    /// </summary>
    [Serializable]
    public class SubtitleLine
    {
        public float Start;
        public float End;
        public string Term;
    }
}
