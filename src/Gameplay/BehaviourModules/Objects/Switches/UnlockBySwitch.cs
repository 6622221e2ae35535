/*
 * Unlocks a Lock, a loot container or both when a switch reaches OpenedWhen, and can open them as
 * well. On player respawn it restores their original locked states. Both targets are optional:
 * each falls back to a component on this GameObject and is skipped if it is still missing.
 */
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.CodeBase.View.Controllers.Locations;
using JetBrains.Annotations;
using Sirenix.OdinInspector;
using View.Controllers.Locations;
using Zenject;

namespace Gameplay.BehaviourModules.Objects.Switches
{
  public class UnlockBySwitch : ControllerBase
  {
    public Lock Lock;
    public ItemLootContainerController Loot;
    public SwitchState OpenedWhen;
    public bool UnlockAndOpen;
    private LocationContainer _location;
    private bool _lockLockedInitial;
    private bool _lootLockedInitial;

    [Inject]
    public void Construct(LocationContainer location) => 
      _location = location;

    protected override void OnAwake()
    {
      base.OnAwake();

      if (Lock == null)
        Lock = GetComponent<Lock>();
      
      if (Loot == null)
        Loot = GetComponent<ItemLootContainerController>();

      // Initial states are read only for targets that exist; respawn restores these values.
      if (Lock != null)
        _lockLockedInitial = Lock.Locked;

      if (Loot != null)
        _lootLockedInitial = Loot.Locked;
      
      _location.OnPlayerRespawned += OnPlayerRespawn;
    }

    [UsedImplicitly]
    public void Unlock(SwitchState switchState)
    {
      // Each target is handled independently, so either one may be missing.
      if (Lock != null)
        UnlockLock(switchState);

      if (Loot != null)
        UnlockLoot(switchState);
    }

    private void UnlockLoot(SwitchState switchState)
    {
      // Ignores other states and loot that is already unlocked, so a repeated switch does not
      // replay the opening.
      if (OpenedWhen != switchState || !Loot.Locked)
        return;

      // The loot is unlocked before PlayOpen runs.
      Loot.Unlock();

      if (UnlockAndOpen)
        Loot.PlayOpen();
    }

    private void UnlockLock(SwitchState switchState)
    {
      if (OpenedWhen != switchState || !Lock.Locked)
        return;

      // UnlockAndOpen selects the lock's combined unlock-and-open path instead of a plain unlock.
      if (UnlockAndOpen)
        Lock.UnlockAndOpen();
      else
        Lock.Unlock();
    }
    
    private void OnPlayerRespawn()
    {
      if (Lock != null)
        Lock.Locked = _lockLockedInitial;
      
      if (Loot != null)
      {
        Loot.Locked = _lootLockedInitial;
        // The loot also has its opened state reset, whereas the Lock only gets its Locked flag
        // back.
        Loot.ResetOpenedState();
      }
    }

    private void OnDestroy() => 
      _location.OnPlayerRespawned -= OnPlayerRespawn;
  }
}
