/*
 * Holds one text style (size, spacing, auto-size flag, optional material) and the UI languages it
 * applies to, so that TextSettingsLocalize can pick a style for the active language. A style can
 * be copied from a live TMP_Text component or built from explicit values.
 */
namespace CodeBase.Localization.TextSettings
{
	using CodeBase.Sound;
	using System.Collections.Generic;
	using TMPro;
	using UnityEngine;

	[System.Serializable]
	public class TextSettings
	{
		public int fontSize;
		public int lineSpacing;
		public int characterSpacing;
		public bool enableAutoSizing;
		
		public Material fontSharedMaterial;

		public List<UILang> languages;

		/// <summary>
		/// Style fields keep their type defaults; only the language list is filled.
		/// </summary>
		public TextSettings(UILang selectedLanguage)
		{
			languages = new List<UILang>() { selectedLanguage };
		}

		public TextSettings(TMP_Text textMeshProComponent, UILang selectedLanguage)
		{
			// Copies the component's current style before setting the language list.
			SetSettings(textMeshProComponent);
			languages = new List<UILang>() { selectedLanguage };
		}
		
		public TextSettings(List<UILang> languages, int fontSize = 1, int lineSpacing = 0, int characterSpacing = 0, bool enableAutoSizing = false, Material fontSharedMaterial = null)
		{
			this.fontSize = fontSize;
			this.lineSpacing = lineSpacing;
			this.characterSpacing = characterSpacing;
			this.enableAutoSizing = enableAutoSizing;
			this.languages = languages;

			// When no material is passed, fontSharedMaterial stays null, which
			// TextSettingsLocalize reads as "keep the component's material".
			if (fontSharedMaterial != null)
			{
				this.fontSharedMaterial = fontSharedMaterial;
			}
		}
		
		public TextSettings(List<UILang> languages, Material materialForLanguage)
		{
			this.languages = languages;
			fontSharedMaterial = materialForLanguage;
		}
		
		/// <summary>
		/// The float sizes and spacings are cast to int, dropping any fraction, so a font size of
		/// 12.7 is stored as 12.
		/// </summary>
		public void SetSettings(TMP_Text textMeshProComponent)
		{
			fontSize = (int)textMeshProComponent.fontSize;
			lineSpacing = (int)textMeshProComponent.lineSpacing;
			characterSpacing = (int)textMeshProComponent.characterSpacing;
			enableAutoSizing = textMeshProComponent.enableAutoSizing;
			fontSharedMaterial = textMeshProComponent.fontSharedMaterial;
		}
	}
}
