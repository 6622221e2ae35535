/*
 * Gives each dungeon a fixed integer id, with -1 meaning unknown.
 */
namespace Assets.CodeBase.StaticData.EntityIds
{
  public enum DungeonId
  {
    Unknown = -1,
    UnclesHome = 1,
    MidgetCaves = 2
  }
}
