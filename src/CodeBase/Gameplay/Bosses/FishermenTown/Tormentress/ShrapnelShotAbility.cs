/*
 * Boss-context flag for the ability entity that fires the shrapnel shot.
 */
namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress
{
  [Boss]
  public class ShrapnelShotAbility : Entitas.IComponent { }
}
