/*
 * When an entity becomes locked on, this loads the lock marker prefab through ResourceManager and
 * instantiates it under the entity's LockTargetParent transform. It then stores the instance as
 * LockTargetMark, where RemoveMarkOnTargetUnlockSystem finds it on unlock.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Entitas;
using UnityEngine;

namespace Gameplay.Combat.LockTarget
{
  public class SpawnMarkOnTargetLockSystem : ReactiveSystem<GameEntity>
  {
    private string MarkPrefabPath = "GUI/Input/TargetLock/LockTarget";

    public SpawnMarkOnTargetLockSystem(GameContext game) : base(game)
    {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
      return context.CreateCollector(GameMatcher.LockedOnTarget.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
      // Entities with no parent transform get no marker.
      return entity.isLockedOnTarget && entity.hasLockTargetParent;
    }

    protected override void Execute(List<GameEntity> targets)
    {
      foreach (GameEntity entity in targets)
      {
        // A zero local position places the marker at the parent's origin, whatever the prefab's
        // own offset.
        GameObject mark = Object.Instantiate(PrefabFrom(MarkPrefabPath), entity.LockTargetParent)
          .With(x => x.transform.localPosition = Vector3.zero);
        
        // This uses Add rather than Replace, so Entitas throws if the entity still holds an
        // earlier mark.
        entity.AddLockTargetMark(mark);
      }
    }

    private static GameObject PrefabFrom(string prefabPath) => ResourceManager.Get<GameObject>(prefabPath);
  }
}
