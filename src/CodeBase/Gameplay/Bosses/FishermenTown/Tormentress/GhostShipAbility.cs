/*
 * Boss-context flag for the ability entity that starts the ghost ship sequence.
 */
namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress
{
  [Boss]
  public class GhostShipAbility : Entitas.IComponent { }
}
