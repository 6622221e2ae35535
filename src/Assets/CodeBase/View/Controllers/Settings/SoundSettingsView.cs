/*
 * Binds five volume sliders, each with a percentage label, to the sound group of the injected
 * settings. Enable refreshes that group and attaches a handler to each slider that stores the new
 * volume and updates its label. It then subscribes to the settings' Reset event and copies the
 * stored volumes into the widgets. Disable detaches all of this, and OnDestroy calls it.
 */
using CodeBase;
using Infrastructure.AssetManagement;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Settings
{
    public class SoundSettingsView : MonoBehaviour, ISettingsView
    {
        public Slider MasterVolumeSlider;
        public TextMeshProUGUI MasterVolumeText;
        public Slider MusicVolumeSlider;
        public TextMeshProUGUI MusicVolumeText;
        public Slider FxVolumeSlider;
        public TextMeshProUGUI FxVolumeText;
        public Slider AmbientVolumeSlider;
        public TextMeshProUGUI AmbientVolumeText;
        public Slider VoiceVolumeSlider;
        public TextMeshProUGUI VoiceVolumeText;
        private global::CodeBase.Settings.ISettings _settings;

        [Inject]
        private void Construct(global::CodeBase.Settings.ISettings settings)
        {
            _settings = settings;
        }

        public void Enable()
        {
            _settings.Sound.Update();
            MasterVolumeSlider.onValueChanged.AddListener(UpdateMasterVolume);
            MusicVolumeSlider.onValueChanged.AddListener(UpdateMusicVolume);
            FxVolumeSlider.onValueChanged.AddListener(UpdateFxVolume);
            AmbientVolumeSlider.onValueChanged.AddListener(UpdateAmbientVolume);
            VoiceVolumeSlider.onValueChanged.AddListener(UpdateVoiceVolume);
            _settings.Reset += PullValues;
            // This runs after the listeners are attached, so any slider whose value changes also
            // passes through its handler and writes the same volume back.
            PullValues();
        }

        public void Disable()
        {
            MasterVolumeSlider.onValueChanged.RemoveListener(UpdateMasterVolume);
            MusicVolumeSlider.onValueChanged.RemoveListener(UpdateMusicVolume);
            FxVolumeSlider.onValueChanged.RemoveListener(UpdateFxVolume);
            AmbientVolumeSlider.onValueChanged.RemoveListener(UpdateAmbientVolume);
            VoiceVolumeSlider.onValueChanged.RemoveListener(UpdateVoiceVolume);
            _settings.Reset -= PullValues;
        }

        /// <summary>
        /// Detaches even when the view is destroyed without Disable being called, so Reset no
        /// longer calls into a destroyed view.
        /// </summary>
        private void OnDestroy()
        {
            Disable();
        }

        private void PullValues()
        {
            MasterVolumeSlider.value = _settings.Sound.MasterVolume;
            MusicVolumeSlider.value = _settings.Sound.MusicVolume;
            FxVolumeSlider.value = _settings.Sound.FxVolume;
            AmbientVolumeSlider.value = _settings.Sound.AmbientVolume;
            VoiceVolumeSlider.value = _settings.Sound.VoiceVolume;
            // The labels are set explicitly because giving a slider the value it already holds
            // fires no change event, which would leave that label unchanged.
            UpdateText(MasterVolumeText, _settings.Sound.MasterVolume);
            UpdateText(MusicVolumeText, _settings.Sound.MusicVolume);
            UpdateText(FxVolumeText, _settings.Sound.FxVolume);
            UpdateText(AmbientVolumeText, _settings.Sound.AmbientVolume);
            UpdateText(VoiceVolumeText, _settings.Sound.VoiceVolume);
        }

        /// <summary>
        /// Each of the five handlers stores the slider value unchanged and refreshes only its own
        /// label.
        /// </summary>
        private void UpdateFxVolume(float arg0)
        {
            _settings.Sound.FxVolume = arg0;
            UpdateText(FxVolumeText, arg0);
        }

        private void UpdateAmbientVolume(float arg0)
        {
            _settings.Sound.AmbientVolume = arg0;
            UpdateText(AmbientVolumeText, arg0);
        }

        private void UpdateMusicVolume(float arg0)
        {
            _settings.Sound.MusicVolume = arg0;
            UpdateText(MusicVolumeText, arg0);
        }

        private void UpdateMasterVolume(float arg0)
        {
            _settings.Sound.MasterVolume = arg0;
            UpdateText(MasterVolumeText, arg0);
        }

        private void UpdateVoiceVolume(float arg0)
        {
            _settings.Sound.VoiceVolume = arg0;
            UpdateText(VoiceVolumeText, arg0);
        }

        private void UpdateText(TextMeshProUGUI text, float value)
        {
            // The verbatim string keeps the backslash, so % is a literal sign rather than a
            // percent specifier that would multiply by 100 a second time. 0.75 becomes 75% and
            // 0.756 rounds to 76%.
            text.text = (value * 100f).ToString(@"0\%");
        }
    }
}
