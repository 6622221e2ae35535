/*
 * Boss-context flag for the ghost ship; removing it clears the zone watchers.
 */
namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress
{
  [Boss]
  public class GhostShip : Entitas.IComponent { }
}
