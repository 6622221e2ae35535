/*
 * Registers a boss-dependant blood-pool entity at this object's position on Start. When the game
 * object is destroyed, it destroys that entity if the entity is still enabled.
 */
using System.Diagnostics;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Gameplay.Bosses.Midgets.Behaviours
{
  public class MidgetBossBloodPool : MonoBehaviour
  {
    private BossEntity _entity;

    private void Start() =>
      _entity = CreateBossEntity.Empty().AddWorldPosition(transform.position)
        .With(x => x.isBossDependant = true)
        .With(x => x.isBloodPool = true);

    private void OnDestroy()
    {
      if (_entity.isEnabled)
        _entity.Destroy();
    }
  }
}
