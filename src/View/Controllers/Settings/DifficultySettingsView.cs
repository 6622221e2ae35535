/*
 * Binds the difficulty part of the settings menu to ISettings.Gameplay. The toggle list writes the
 * chosen toggle's index into ParryIndicatorSettings. The slider writes DifficultyModeSettings and
 * shows the matching localized name and description. Enable refreshes the gameplay settings,
 * subscribes to control, language and reset events, and pulls the stored values into the controls;
 * Disable undoes the subscriptions, and OnDestroy calls it too.
 */
using System.Collections.Generic;
using Assets.CodeBase.StaticData.Dialogs;
using CodeBase.Settings;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace View.Controllers.Settings
{
    public class DifficultySettingsView : MonoBehaviour, Assets.CodeBase.View.Controllers.Settings.ISettingsView
    {
        /// <summary>
        /// Localization terms are this root plus a mode name: value 1 gives
        /// "Menues/Settings/mode_normal", and the description term adds "_description".
        /// </summary>
        private const string DifficultyRootTerm = "Menues/Settings/mode_"; 
        /// <summary>
        /// Member order maps slider values 0–2 to names. A value outside that range casts to a bare
        /// number, so 3 would give "mode_3".
        /// </summary>
        private enum DifficultyMode
        {
            easy,
            normal,
            hard
        }
        public List<Toggle> Difficulties; 
        public Slider DifficultyVolumeSlider;
        public TextMeshProUGUI DifficultyVolumeLocalize;
        public TextMeshProUGUI DifficultyDescriptionLocalize;

        private ISettings _settings;

        [Inject]
        private void Construct(ISettings settings)
        {
            _settings = settings;
        }

        public void Enable()
        {
            _settings.Gameplay.Update();
            _settings.Language.Updated += OnLanguageChanged;
            AddListener(Difficulties, _settings.Gameplay.ParryIndicatorSettings);
            // Listeners are attached before PullValues, so setting the controls there fires these
            // handlers and writes the same values back into the settings.
            DifficultyVolumeSlider.onValueChanged.AddListener(UpdateDifficultyVolume);
            PullValues();
            _settings.Reset += PullValues;
        }

        public void Disable()
        {
            _settings.Reset -= PullValues;
            _settings.Language.Updated -= OnLanguageChanged;

            foreach (Toggle toggle in Difficulties)
                toggle.onValueChanged.RemoveAllListeners();
            
            DifficultyVolumeSlider.onValueChanged.RemoveListener(UpdateDifficultyVolume);
        }

        private void OnDestroy()
        {
            // Disable may already have run; removing handlers that are not attached does nothing.
            Disable();
        }

        private void OnLanguageChanged() => UpdateDifficultyTerm(_settings.Gameplay.DifficultyModeSettings.Value);

        private void UpdateDifficultyVolume(float value) =>
            UpdateDifficultyTerm(_settings.Gameplay.DifficultyModeSettings.Value = (int)value);

        private void UpdateDifficultyTerm(int value)
        {
            string term = string.Format(
                $"{DifficultyRootTerm}{(DifficultyMode)value}");
            
            DifficultyVolumeLocalize.text = term.LocalizeOrWarnAndUseTerm();
            DifficultyDescriptionLocalize.text = $"{term}_description".LocalizeOrWarnAndUseTerm();
        }

        private void AddListener(List<Toggle> to, IntSetting setting)
        {
            int index = 0;
            foreach (Toggle toggle in to)
            {
                int valueIndex = index;
                // Each closure captures its own copy of the index. Capturing index itself would
                // give every toggle the final count.
                toggle.onValueChanged.AddListener(trigger =>
                {
                    // Only the toggle being switched on writes the setting; switch-off events are
                    // ignored.
                    if (trigger)
                        setting.Value = valueIndex;
                });
                index++;
            }
        }

        private void PullValues()
        {
            // The stored index must lie inside the toggle list. The selected toggle is turned on
            // first, and every other toggle is then turned off.
            Difficulties[_settings.Gameplay.ParryIndicatorSettings.Value].isOn = true;
            for (int i = 0; i < Difficulties.Count; i++)
            {
                if (i != _settings.Gameplay.ParryIndicatorSettings.Value)
                    Difficulties[i].isOn = false;
            }
            
            DifficultyVolumeSlider.value = _settings.Gameplay.DifficultyModeSettings.Value;
            UpdateDifficultyTerm(_settings.Gameplay.DifficultyModeSettings.Value);
        }
    }
}
