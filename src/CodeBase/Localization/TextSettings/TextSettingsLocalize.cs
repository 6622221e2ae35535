/*
 * Applies a per-language text style to the TMP_Text on the same object, also while in edit mode.
 * It listens for the Localize component's event and, on each event and once at Start, picks the
 * first style whose language list contains the current language, falling back to one listed for
 * UILang.None. The chosen style's size, spacing, auto-size flag and, if set, material are written
 * to the text component.
 */
namespace CodeBase.Localization.TextSettings
{
	using CodeBase.Sound;
	using I2.Loc;
	using System.Collections.Generic;
	using System.Linq;
	using TMPro;
	using UnityEngine;

	[ExecuteInEditMode]
	[RequireComponent(typeof(Localize), typeof(TMP_Text))]
	public class TextSettingsLocalize : MonoBehaviour
	{
		public List<TextSettings> textSettings;

		private TMP_Text textMeshProComponent;

		/// <summary>
		/// Converts the localization manager's current language name each time it is read, so it
		/// follows language changes.
		/// </summary>
		private static UILang CurrentLanguage => LocalizationManager.CurrentLanguage.ToMageAppUiLang();

		private TextSettings SettingsForCurrentLanguage
		{
			get
			{
				// Returns null when no entry names the current language or None;
				// SetTextMeshProParameters then logs and changes nothing.
				var settings = textSettings.FirstOrDefault(x => x.languages.Contains(CurrentLanguage)) ??
				textSettings.FirstOrDefault(x => x.languages.Contains(UILang.None));
				return settings;
			}
		}

		/// <summary>
		/// Runs when the component is added or reset in the editor: it caches the text component,
		/// subscribes and clears the settings list.
		/// </summary>
		private void Reset()
		{
			InitializeTextMeshProComponentVariable();
			SubscribeToLocalizeEvent();
			textSettings = null;
		}

		/// <summary>
		/// Re-fetches the text component only if not yet cached, then subscribes to localization
		/// events.
		/// </summary>
		private void OnEnable()
		{
			CheckTextMeshProComponent();
			SubscribeToLocalizeEvent();
		}

		private void Start() => SetTextMeshProParameters(SettingsForCurrentLanguage);

		/// <summary>
		/// Removes the listener added in OnEnable or Reset.
		/// </summary>
		private void OnDestroy() => transform.GetComponent<Localize>().LocalizeEvent.RemoveListener(OnLocalize);

		private void OnLocalize() => SetTextMeshProParameters(SettingsForCurrentLanguage);

		private void SetTextMeshProParameters(TextSettings settings)
		{
			if (settings == null)
			{
				Debug.LogError($"TextSettingsLocalize : Settings on GameObject {gameObject.name} is empty");
				return;
			}

			// A language that maps to None is reported as unsupported and the style is left
			// unchanged, even if a None fallback entry was found.
			if (CurrentLanguage.Equals(UILang.None))
			{
				Debug.LogError($"TextSettingsLocalize : This application does not support {LocalizationManager.CurrentLanguage} \n Supported languages you can see on AppSettings UI ");
				return;
			}
			
			textMeshProComponent.fontSize = settings.fontSize;
			textMeshProComponent.lineSpacing = settings.lineSpacing;
			textMeshProComponent.characterSpacing = settings.characterSpacing;
			textMeshProComponent.enableAutoSizing = settings.enableAutoSizing;

			// A null material keeps whatever material the component already uses.
			if (settings.fontSharedMaterial != null)
			{
				textMeshProComponent.fontSharedMaterial = settings.fontSharedMaterial;
			}
		}

		private void CheckTextMeshProComponent()
		{
			if (textMeshProComponent == null)
			{
				textMeshProComponent = GetComponent<TMP_Text>();
			}
		}

		private void InitializeTextMeshProComponentVariable() => textMeshProComponent = GetComponent<TMP_Text>();

		[ContextMenu("Subscribe To Localize Event")]
		private void SubscribeToLocalizeEvent()
		{
			transform.GetComponent<Localize>().LocalizeEvent.AddListener(OnLocalize);
		}
	}
}
