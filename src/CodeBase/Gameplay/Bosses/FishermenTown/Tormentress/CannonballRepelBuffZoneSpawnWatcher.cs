/*
 * Boss-context flag; while such entities exist, repel buff zones are topped up.
 */
namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress
{
  [Boss]
  public class CannonballRepelBuffZoneSpawnWatcher : Entitas.IComponent { }
}
