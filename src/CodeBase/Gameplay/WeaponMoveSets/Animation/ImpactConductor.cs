/*
 * Returns a pooled impact object to ImpactPool once its animation ends. Reinitialize arms it, and
 * each armed Update checks layer 0's normalized time. When that reaches 1, it disarms and despawns
 * under the prefab given to SetOriginPrefab.
 */
using Assets.CodeBase.View.Controllers;
using CodeBase.Gameplay.Combat.HeroAttacks.Pools;
using CodeBase.Infrastructure.Injection.Pooling;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.WeaponMoveSets.Animation
{
  public class ImpactConductor : ControllerBase, IReinitializable
  {
    public Animator Animator;
    
    private bool _ready;
    private GameObject _prefab;
    private ImpactPool _impactPool;

    [Inject]
    private void Construct(ImpactPool impactPool) => 
      _impactPool = impactPool;

    public void Reinitialize() => 
      _ready = true;

    public void SetOriginPrefab(GameObject prefab) => 
      _prefab = prefab;

    public override void Update()
    {
      base.Update();
      if (!_ready)
      {
        return;
      }

      if (IsPlaying() == false)
      {
        // Disarming before Despawn keeps later Updates from despawning the same object twice.
        _ready = false;
        _impactPool.Despawn(_prefab, this);
      }
    }

    private bool IsPlaying()
    {
      AnimatorStateInfo state = Animator.GetCurrentAnimatorStateInfo(0);
      return state.normalizedTime < 1f;
    }
  }
}
