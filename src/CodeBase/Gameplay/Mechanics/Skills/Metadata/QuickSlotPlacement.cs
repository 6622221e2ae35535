/*
 * Names quick slots One to Three with zero-based values 0 to 2.
 */
namespace CodeBase.Gameplay.Mechanics.Skills.Metadata
{
	public enum QuickSlotPlacement
	{
		One = 0,
		Two = 1,
		Three = 2
	}
}
