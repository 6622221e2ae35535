/*
 * Enum of window ids; None is zero, the default for an unset id.
 */
namespace CodeBase.View.UI.WindowService
{
    public enum WindowTypeId
    {
        None,
        Wiki,
        LevelUp,
        Respec,
        SavePointMenu,
        SavePointTownMenu,
        Wishlist,
        AllStats,
        SaveMenu,
    }
}
