/*
 * Holds two tutorial-tips language toggles and the injected settings. PullValues turns each toggle
 * on only when the selected language equals that toggle's value, so at most one is on, and any
 * other value leaves both off.
 */
using Infrastructure.AssetManagement;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Settings
{
    public class LanguageSettingsView : MonoBehaviour
    {
        public Toggle TutorialTipsLanguageRU;
        public Toggle TutorialTipsLanguageEN;
        private global::CodeBase.Settings.ISettings _settings;

        /// <summary>
        /// Zenject supplies the settings through method injection.
        /// </summary>
        [Inject]
        private void Construct(global::CodeBase.Settings.ISettings settings)
        {
            _settings = settings;
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }

        private void OnToggleValueChanged(bool a)
        {
        }

        private void PullValues()
        {
            TutorialTipsLanguageRU.isOn = _settings.Language.SelectedTutorialTipsLanguage == global::CodeBase.Settings.LanguageSettings.TutorialTipsLanguage.Ru;
            TutorialTipsLanguageEN.isOn = _settings.Language.SelectedTutorialTipsLanguage == global::CodeBase.Settings.LanguageSettings.TutorialTipsLanguage.En;
        }
    }
}
