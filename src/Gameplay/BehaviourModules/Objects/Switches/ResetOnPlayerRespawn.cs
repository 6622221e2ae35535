/*
 * On player respawn, fires the sibling Switch's reset animation and restores its Locked flag to
 * the value read in Awake, unless ResetAfterPlayerRespawn is cleared. RequireComponent ensures the
 * Switch is present.
 */
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;
using Zenject;

namespace Gameplay.BehaviourModules.Objects.Switches
{
  [RequireComponent(typeof(Switch))]
  public class ResetOnPlayerRespawn : MonoBehaviour
  {
    public bool ResetAfterPlayerRespawn = true;
    private LocationContainer _location;
    private Switch _switch;
    private bool _lockedInitial;

    [Inject]
    public void Construct(LocationContainer location) => 
      _location = location;

    private void Awake()
    {
      // Subscribing in Awake dereferences _location, so injection must have run by this point.
      _location.OnPlayerRespawned += OnPlayerRespawn;
      _switch = GetComponent<Switch>();
      _lockedInitial = _switch.Locked;
    }

    private void OnPlayerRespawn()
    {
      if (ResetAfterPlayerRespawn)
      {
        // Only fires the reset trigger; the Switch's State becomes Up once its animator enters the
        // reset state.
        _switch.ResetToDefault();
        _switch.Locked = _lockedInitial;
      }
    }

    private void OnDestroy() => 
      _location.OnPlayerRespawned -= OnPlayerRespawn;
  }
}
