/*
 * Tracks a committed language and a previewed one. Setting Current switches the localization
 * manager at once; Apply commits the preview and Update reverts both the manager and Current to
 * the committed language.
 */
namespace CodeBase.Settings
{
	using System;
	using I2.Loc;
	using UnityEngine;

	public class LanguageSettings
	{
		private string _language;
		/// <summary>
		/// The last committed language; Update restores this.
		/// </summary>
		private string _previous;

		public event Action Updated;

		public LanguageSettings()
		{
			_previous = LocalizationManager.CurrentLanguage;
			_language = _previous;
		}

		public string Current
		{
			get => _language;
			set
			{
				LocalizationManager.CurrentLanguage = value;
				_language = value;
				Updated?.Invoke();
			}
		}

		public enum TutorialTipsLanguage
		{
			Ru,
			En
		}

		public void Apply() => _previous = _language;

		public void Update()
		{
			LocalizationManager.CurrentLanguage = _previous;
			_language = _previous;
			Updated?.Invoke();
		}
		
		public void SetToDefault()
		{
			_previous = "English";
			_language = _previous;
			LocalizationManager.CurrentLanguage = _language;
			// Records in PlayerPrefs that a start language was chosen; unlike Current and Update,
			// this raises no Updated.
			PlayerPrefs.SetInt("StartLanguageSelected", 1);
		}

		/// <summary>
		/// Always returns En, whatever language is selected.
		/// </summary>
		public TutorialTipsLanguage SelectedTutorialTipsLanguage => TutorialTipsLanguage.En;
	}
}
