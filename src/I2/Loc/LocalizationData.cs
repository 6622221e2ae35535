using UnityEngine;

namespace I2.Loc
{
	public enum eSpreadsheetUpdateMode { None, Replace, Merge, AddNewTerms };

	/// <summary>
	/// Stored as a byte; Normal is 1, so 0 is not a named flag.
	/// </summary>
	public enum TranslationFlag : byte
	{
		Normal			= 1,
		AutoTranslated	= 2
	}

	public enum eLanguageDataFlags
	{
		/// <summary>
		/// The values are bit flags of 1, 2 and 4, so they can be combined with bitwise OR.
		/// </summary>
		DISABLED		= 1 << 0,	// Shows it in the editor, but it is not accessible by code...this Language doesnt exist
		KEEP_LOADED		= 1 << 1,	// Even if language is disabled, or no language use it, still keeps the translation at hand in case it is later used, i.e, its not unloaded

		NOT_LOADED		= 1 << 2	// used in play-mode only, so the editor doesnt have to serialize the translation, this flag is also on even if the if the language is disabled
	}
}
