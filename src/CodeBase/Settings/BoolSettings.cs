/*
 * Exposes a stored integer setting as a boolean, stored as 1 for true and 0 for false.
 */
namespace CodeBase.Settings
{
	public class BoolSettings : IntSetting
	{
		public new bool Value
		{
			// Any stored value other than 1 reads as false.
			get => base.Value == 1;
			set => base.Value = value ? 1 : 0;
		}

		public BoolSettings(string key, bool @default) 
			: base(key, @default ? 1 : 0)
		{
		}
	}
}
