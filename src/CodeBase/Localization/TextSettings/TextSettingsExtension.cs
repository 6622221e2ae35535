/*
 * Maps a language display name, as used by the localization manager, to a UILang value.
 */
namespace CodeBase.Localization.TextSettings
{
	public static class TextSettingsExtension
	{
		public static UILang ToMageAppUiLang(this string language)
		{
			switch (language)
			{
				case "English":
					return UILang.En;
				case "Українська":
					return UILang.Uk;
				case "Français":
					return UILang.Fr;
				case "Deutsch":
					return UILang.De;
				case "Español":
					return UILang.Es;
				case "Português":
					return UILang.Pt;
				case "中国人":
					return UILang.Zh;
				// Any name not listed, including a differently spelled one, maps to UILang.None,
				// which callers treat as unsupported.
				default:
					return UILang.None; 
			}
		}
	}
}
