/*
 * Boss-context report that the ghost ship was destroyed; it triggers the hero's return.
 */
namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress
{
  [Boss]
  public class GhostShipDestroyed : Entitas.IComponent { }
}
