/*
 * Declares string constants. All but EditorHeroPositionMarkerTag take their value from nameof, so
 * each equals its own constant name, and renaming a constant changes its string as well.
 */
namespace Common.Constants
{
  public class EditorKeys
  {
    public const string ForceLoadScenePath = nameof(ForceLoadScenePath);
    public const string PositionOnLevelsPath = nameof(PositionOnLevelsPath);
    public const string SkipMainMenu = nameof(SkipMainMenu);
    public const string UseProgressPosition = nameof(UseProgressPosition);
    public const string LoadInProvingGround = nameof(LoadInProvingGround);
    public const string EditorHeroPositionMarkerTag = "EditorHeroPositionMarker";
    public const string WatchHierarchySelection = nameof(WatchHierarchySelection);
    public const string FixDoorScheme = nameof(FixDoorScheme);
    public const string AutoSaveUniqueId = nameof(AutoSaveUniqueId);
  }
}
