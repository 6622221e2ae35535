/*
 * Gives access to the two prefab-keyed pools a move set needs.
 */
namespace CodeBase.Gameplay.Combat.HeroAttacks.Pools
{
  public interface IMoveSetPools
  {
    MoveConductorPool MoveConductors { get; }
    ImpactPool Impacts { get; }
  }
}
