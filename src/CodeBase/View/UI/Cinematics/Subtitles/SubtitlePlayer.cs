using System;
using System.Collections.Generic;
using Assets.CodeBase.StaticData.Dialogs;
using CodeBase.Settings;

namespace CodeBase.View.UI.Cinematics.Subtitles
{
    /// <summary>
    /// Follows the playback time given to Update and raises Updated with the localized text of the
    /// line due, or null between lines, each time it changes. With subtitles switched off in the
    /// accessibility settings no line is due.
    /// </summary>
    public class SubtitlePlayer
    {
        public event Action<string> Updated;

        private readonly List<SubtitleLine> _lines;
        private readonly ISettings _settings;
        private SubtitleLine _current;
        private bool _playing;

        private SubtitlePlayer(List<SubtitleLine> lines, ISettings settings)
        {
            _lines = lines;
            _settings = settings;
        }

        public static SubtitlePlayer FromConfig(SubtitlesConfig config, ISettings settings) =>
            new SubtitlePlayer(config.Lines, settings);

        public void Play() =>
            _playing = true;

        public void Update(float time)
        {
            if (!_playing)
                return;

            SubtitleLine line = _settings.Accessibility.SubtitleSettings.Value
                ? _lines.Find(x => time >= x.Start && time < x.End)
                : null;

            if (line == _current)
                return;

            _current = line;
            Updated?.Invoke(line?.Term.LocalizeOrWarnAndUseTerm());
        }

        /// <summary>
        /// Stops following the time and drops the listeners.
        /// </summary>
        public void CleanUp()
        {
            _playing = false;
            _current = null;
            Updated = null;
        }
    }
}
