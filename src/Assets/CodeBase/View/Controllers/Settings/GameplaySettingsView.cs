/*
 * Binds the dialog speed slider and three accessibility toggles to the injected settings in both
 * directions. Enable attaches the widgets' handlers, which write user changes straight into the
 * settings. It also subscribes to the settings' Reset event, so a reset pushes the stored values
 * back into the widgets. Disable undoes both subscriptions, and OnDestroy calls it. Enable must
 * run before the view is used, because it also sets the slider's range.
 */
using Infrastructure.AssetManagement;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Settings
{
    public class GameplaySettingsView : MonoBehaviour, ISettingsView
    {
        public Slider DialogSpeedSlider;
        public Toggle CameraShakeToggle;
        public Toggle TextShakeToggle;
        public Toggle SubtitleToggle;
        public TextMeshProUGUI SpeedText;
        private global::CodeBase.Settings.ISettings _settings;

        [Inject]
        private void Construct(global::CodeBase.Settings.ISettings settings)
        {
            _settings = settings;
        }

        public void Enable()
        {
            _settings.Dialog.Update();
            _settings.Accessibility.Update();

            // The range is set here, overriding any inspector range. A stored speed outside 0.5 to
            // 2.5 is clamped by the slider when shown.
            DialogSpeedSlider.minValue = 0.5f;
            DialogSpeedSlider.maxValue = 2.5f;
            DialogSpeedSlider.onValueChanged.AddListener(OnSliderValueChanged);
            CameraShakeToggle.onValueChanged.AddListener(OnCameraShakeToggled);
            TextShakeToggle.onValueChanged.AddListener(OnTextShakeToggled);
            SubtitleToggle.onValueChanged.AddListener(OnSubtitleToggled);
            _settings.Reset += PullValues;
            // The handlers are already attached, so setting the widgets in PullValues fires them
            // and writes the same values back into the settings.
            PullValues();
        }

        public void Disable()
        {
            DialogSpeedSlider.onValueChanged.RemoveListener(OnSliderValueChanged);
            CameraShakeToggle.onValueChanged.RemoveListener(OnCameraShakeToggled);
            TextShakeToggle.onValueChanged.RemoveListener(OnTextShakeToggled);
            SubtitleToggle.onValueChanged.RemoveListener(OnSubtitleToggled);
            _settings.Reset -= PullValues;
        }

        /// <summary>
        /// Removing a listener or handler that is not attached does nothing, so this still works
        /// after an explicit Disable.
        /// </summary>
        private void OnDestroy()
        {
            Disable();
        }

        private void OnCameraShakeToggled(bool value)
        {
            _settings.Accessibility.CameraShakeSettings.Value = value;
        }

        private void OnTextShakeToggled(bool value)
        {
            _settings.Accessibility.TextShakeSettings.Value = value;
        }

        private void OnSubtitleToggled(bool value)
        {
            _settings.Accessibility.SubtitleSettings.Value = value;
        }

        private void OnSliderValueChanged(float value)
        {
            _settings.Dialog.DialogSpeed = DialogSpeedSlider.value;
            UpdateDialogSpeedText();
        }

        private void UpdateDialogSpeedText()
        {
            // One decimal place after an x: 1.5 gives x1.5 and 2 gives x2.0.
            SpeedText.text = "x" + _settings.Dialog.DialogSpeed.ToString("0.0");
        }

        private void PullValues()
        {
            DialogSpeedSlider.value = _settings.Dialog.DialogSpeed;
            CameraShakeToggle.isOn = _settings.Accessibility.CameraShakeSettings.Value;
            TextShakeToggle.isOn = _settings.Accessibility.TextShakeSettings.Value;
            SubtitleToggle.isOn = _settings.Accessibility.SubtitleSettings.Value;
            UpdateDialogSpeedText();
        }
    }
}
