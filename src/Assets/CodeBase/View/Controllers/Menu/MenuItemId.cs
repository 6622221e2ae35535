/*
 * Menu entries with implicit values 0 to 4, so the default is BattleView.
 */
namespace Assets.CodeBase.View.Controllers.Menu
{
	public enum MenuItemId
	{
		BattleView,
		Map,
		Gear,
		City,
		Settings
	}
}
