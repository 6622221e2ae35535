/*
 * Boss-context flag that tags an entity as a cannonball repel buff zone.
 */
namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress
{
  [Boss]
  public class CannonballRepelBuffZone : Entitas.IComponent { }
}
