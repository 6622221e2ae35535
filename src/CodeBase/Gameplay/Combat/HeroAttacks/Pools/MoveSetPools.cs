/*
 * Bundles the conductor pool and impact pool it is given behind IMoveSetPools.
 */
namespace CodeBase.Gameplay.Combat.HeroAttacks.Pools
{
  public class MoveSetPools : IMoveSetPools
  {
    public MoveConductorPool MoveConductors { get; }
    public ImpactPool Impacts { get; }
    
    public MoveSetPools(MoveConductorPool moveConductorPool, ImpactPool impactPool)
    {
      MoveConductors = moveConductorPool;
      Impacts = impactPool;
    }
  }
}
