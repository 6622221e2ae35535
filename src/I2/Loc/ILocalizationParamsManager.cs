/*
 * Returns the value of a named localization parameter as a string.
 */
namespace I2.Loc
{
	public interface ILocalizationParamsManager
	{
		string	GetParameterValue (string Param);
	}
}
