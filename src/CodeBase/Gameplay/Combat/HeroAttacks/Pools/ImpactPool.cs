/*
 * Pool of ImpactConductor components with one sub-pool per prefab.
 */
using CodeBase.Gameplay.WeaponMoveSets.Animation;
using CodeBase.Infrastructure.Injection.Pooling;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.Combat.HeroAttacks.Pools
{
  public class ImpactPool : ComponentByPrefabPool<ImpactConductor>
  {
    public ImpactPool(DiContainer container, MemoryPoolSettings settings) : base(container, settings)
    {
    }

    public void WarmupFor(GameObject prefab)
    {
      // A null or destroyed prefab is ignored, so nodes without an impact prefab add no pool.
      if(!prefab)
        return;
      
      // A pool is added only the first time a prefab is seen, so repeat warmups do nothing.
      if(!Pools.ContainsKey(prefab))
        AddPool(prefab);
    }
  }
}
