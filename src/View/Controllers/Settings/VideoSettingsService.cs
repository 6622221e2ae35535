/*
 * Applies video settings to the engine. It does this at construction and whenever the video
 * settings raise Updated, setting vSyncCount and full-screen mode at a fixed 1280x720 resolution.
 * As an ITickable, Tick runs each frame and reapplies that resolution whenever Screen.fullScreen
 * differs from the last value it recorded.
 */
using CodeBase.Settings;
using Settings;
using UnityEngine;
using Zenject;

namespace View.Controllers.Settings
{
    public class VideoSettingsService : ITickable
    {
        private readonly VideoSettings _videoSettings;
        private bool _previousFullScreen;

        public VideoSettingsService(ISettings settings)
        {
            _videoSettings = settings.Video;
            _videoSettings.Updated += OnChange;
            _previousFullScreen = Screen.fullScreen;
            OnChange();
        }

        private void OnChange()
        {
            // vSyncCount 1 waits for every vertical blank and 0 turns vsync off; it is written
            // only when it differs.
            if (QualitySettings.vSyncCount != (_videoSettings.Vsync ? 1 : 0))
            {
                QualitySettings.vSyncCount = _videoSettings.Vsync ? 1 : 0;
                Debug.Log($"QualitySettings.vSyncCount = {QualitySettings.vSyncCount}");
            }

            if (Screen.fullScreen != _videoSettings.FullScreen)
            {
                // Records the mode as it was before the switch, so the next Tick sees the change
                // and calls SetResolution once more with the new mode.
                _previousFullScreen = Screen.fullScreen;
                Debug.Log($"Screen.fullScreen = {Screen.fullScreen}");
                // The resolution stays 1280x720 in both modes; only the full-screen flag comes
                // from the settings.
                Screen.SetResolution(1280, 720, _videoSettings.FullScreen);
            }
        }

        public void Tick()
        {
            // Does nothing while the full-screen flag is unchanged.
            if (_previousFullScreen == Screen.fullScreen)
                return;
            
            _previousFullScreen = Screen.fullScreen;
            Screen.SetResolution(1280, 720, _previousFullScreen);
        }
    }
}
