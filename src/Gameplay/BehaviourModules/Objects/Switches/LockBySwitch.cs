/*
 * Locks a Lock with a given key when a switch reaches the configured state. When the player
 * respawns, it restores the lock's original Locked flag.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Locations;
using JetBrains.Annotations;
using Sirenix.OdinInspector;
using UnityEngine;
using View.Controllers.Locations;
using Zenject;

namespace Gameplay.BehaviourModules.Objects.Switches
{
  public class LockBySwitch : ControllerBase
  {
    public Lock Lock;
    public ItemPrototypeId Key = ItemPrototypeId.UnexistingKey;
    public SwitchState LockedWhen;
    public DoorLockReason LockReason;
    public bool ShowLockMessageOnLock = false;
    private LocationContainer _location;
    private bool _lockedInitial;

    [Inject]
    public void Construct(LocationContainer location) =>
      _location = location;

    protected override void OnAwake()
    {
      base.OnAwake();

      if (Lock == null)
        Lock = GetComponent<Lock>();

      // Captured once in OnAwake, after the GetComponent fallback; respawn restores this value.
      _lockedInitial = Lock.Locked;
      _location.OnPlayerRespawned += OnPlayerRespawn;
    }

    [UsedImplicitly]
    public void LockWithKey(SwitchState switchState)
    {
      // Ignores other states and locks that are already locked, so their key and reason are not
      // overwritten.
      if (LockedWhen != switchState || Lock.Locked)
        return;
      
      Lock.LockWithAKey(Key, ShowLockMessageOnLock);
      // The reason is assigned after locking.
      Lock.LockReason = LockReason;
    }

    /// <summary>
    /// Only Locked is restored; LockReason keeps whatever value it was last given.
    /// </summary>
    private void OnPlayerRespawn() =>
      Lock.Locked = _lockedInitial;

    private void OnDestroy() =>
      _location.OnPlayerRespawned -= OnPlayerRespawn;
  }
}
