/*
 * Whether a spawned enemy is turned; Unturned is 0, the default.
 */
namespace View.Controllers.Locations.SpawnPoints.Enemies
{
  public enum TurnedState
  {
    Unturned,
    Turned
  }
}
