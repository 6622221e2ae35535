/*
 * Binds the video part of the settings menu to ISettings.Video. A slider sets
 * GraphicsQualityModeSettings, shows its localized name and shows an extra description only at the
 * ultra level. The vsync and full-screen toggles write their flags, and each resolution toggle's
 * position in the list is cast to a Resolution value. Enable refreshes the settings, subscribes to
 * controls, language and reset events, and pulls the current values; Disable undoes the
 * subscriptions, and OnDestroy calls Disable as well.
 */
using System.Collections.Generic;
using Assets.CodeBase.StaticData.Dialogs;
using CodeBase.Settings;
using Settings;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace View.Controllers.Settings
{
    public class VideoSettingsView : MonoBehaviour, Assets.CodeBase.View.Controllers.Settings.ISettingsView
    {
        /// <summary>
        /// Example: value 2 gives the term "Menues/Settings/volumetrics_ultra".
        /// </summary>
        private const string GraphicsQualityRootTerm = "Menues/Settings/volumetrics_";
        /// <summary>
        /// Member order maps slider values 0–2 to term names; ultra (2) also switches on the
        /// description text.
        /// </summary>
        private enum GraphicsQualityMode
        {
            performance,
            fine,
            ultra
        }
        
        public Slider GraphicsQualityModeSlider;
        public TextMeshProUGUI GraphicsQualityModeLocalize;
        public GameObject GraphicsQualityDescriptionText;
        
        public Toggle VSyncToggle;
        public Toggle FullScreenToggle;

        public List<Toggle> Resolutions;

        private bool _VSync;

        private ISettings _settings;

        [Inject]
        private void Construct(ISettings settings)
        {
            _settings = settings;
        }

        public void Enable()
        {
            _settings.Video.Update();
            GraphicsQualityModeSlider.onValueChanged.AddListener(UpdateGraphicsQualityMode);
            VSyncToggle.onValueChanged.AddListener(VSyncChanged);
            FullScreenToggle.onValueChanged.AddListener(FullScreenChanged);
            AddListener(Resolutions);
            _settings.Language.Updated += OnLanguageChanged;
            _settings.Reset += PullValues;
            // Runs after the listeners are attached, so setting the controls here fires the
            // handlers and writes the pulled values back into the settings.
            PullValues();
        }


        public void Disable()
        {
            VSyncToggle.onValueChanged.RemoveListener(VSyncChanged);
            FullScreenToggle.onValueChanged.RemoveListener(FullScreenChanged);
            foreach (Toggle resolution in Resolutions)
                resolution.onValueChanged.RemoveAllListeners();

            GraphicsQualityModeSlider.onValueChanged.RemoveListener(UpdateGraphicsQualityMode);
            _settings.Language.Updated -= OnLanguageChanged;
            _settings.Reset -= PullValues;
        }

        private void OnDestroy()
        {
            // Disable may already have run; removing absent handlers does nothing.
            Disable();
        }

        private void OnLanguageChanged() => UpdateGraphicsQualityTerm(_settings.Video.GraphicsQualityModeSettings.Value);

        private void UpdateGraphicsQualityMode(float value)
        {
            // The slider value is truncated to an int and stored, so 1.0 selects fine.
            int graphicsQualityMode = _settings.Video.GraphicsQualityModeSettings.Value = (int)value;
            UpdateGraphicsQualityTerm(graphicsQualityMode);
            // PullValues reaches this line only through the slider's change event, which Unity's
            // Slider raises only when the value actually changes.
            GraphicsQualityDescriptionText.SetActive(graphicsQualityMode == (int)GraphicsQualityMode.ultra);
        }

        private void UpdateGraphicsQualityTerm(int value) =>
            GraphicsQualityModeLocalize.text = string.Format(
                $"{GraphicsQualityRootTerm}{(GraphicsQualityMode)value}").LocalizeOrWarnAndUseTerm();

        private void AddListener(List<Toggle> to)
        {
            int index = 0;
            foreach (Toggle toggle in to)
            {
                // Each closure keeps its own copy of the index, not the loop counter.
                int valueIndex = index;
                toggle.onValueChanged.AddListener(trigger =>
                {
                    // A toggle's position in the list becomes the Resolution value, so the toggle
                    // order must follow that enum's numbers.
                    if (trigger) 
                        _settings.Video.Resolution = (global::Settings.Resolution)valueIndex;
                });
                index++;
            }
        }

        private void FullScreenChanged(bool value)
        {
            _settings.Video.FullScreen = value;
        }

        private void VSyncChanged(bool value)
        {
            _settings.Video.Vsync = value;
        }

        private void PullValues()
        {
            VSyncToggle.isOn = _settings.Video.Vsync;
            FullScreenToggle.isOn = _settings.Video.FullScreen;
            for (int i = 0; i < Resolutions.Count; i++)
            {
                // Only the toggle matching the stored resolution is on. If that value lies outside
                // the list, every toggle is off.
                Resolutions[i].isOn = i == (int)_settings.Video.Resolution;
            }

            // The label is refreshed directly, because setting the slider to an unchanged value
            // raises no change event.
            UpdateGraphicsQualityTerm(_settings.Video.GraphicsQualityModeSettings.Value);
            GraphicsQualityModeSlider.value = _settings.Video.GraphicsQualityModeSettings.Value;
        }
    }
}
