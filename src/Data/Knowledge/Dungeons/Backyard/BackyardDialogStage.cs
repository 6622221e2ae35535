/*
 * Dialog progress stages with explicit values; None is zero, the default.
 */
namespace Data.Knowledge.Dungeons.Backyard
{
	public enum BackyardDialogStage
	{
		None = 0,
		UnclesFarewellSeen = 1
	}
}
