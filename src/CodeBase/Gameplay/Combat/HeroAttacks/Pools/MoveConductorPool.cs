/*
 * Pool of MoveConductor components with one sub-pool per prefab.
 */
using CodeBase.Gameplay.WeaponMoveSets.Animation;
using CodeBase.Infrastructure.Injection.Pooling;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.Combat.HeroAttacks.Pools
{
  public class MoveConductorPool : ComponentByPrefabPool<MoveConductor>
  {
    public MoveConductorPool(DiContainer container, MemoryPoolSettings settings) : base(container, settings) { }
    
    public void WarmupFor(GameObject prefab)
    {
      // A pool is added only the first time a prefab is seen, so warming up the same prefab again
      // does nothing.
      if(!Pools.ContainsKey(prefab))
        AddPool(prefab);
    }
  }
}
