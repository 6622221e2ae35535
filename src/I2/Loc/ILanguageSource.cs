/*
 * Exposes a readable and writable LanguageSourceData for a localization source.
 */
namespace I2.Loc
{
	public interface ILanguageSource
	{
		LanguageSourceData SourceData { get; set; }
	}
}
