/*
 * Remembers the loot container's locked flag at Awake. Each time the location reports a player
 * respawn, it restores that flag and resets the container's opened state. The subscription is made
 * in Awake and removed in OnDestroy.
 */
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;
using Zenject;

namespace CodeBase.View.Controllers.Loot
{
    [RequireComponent(typeof(Assets.CodeBase.View.Controllers.Loot.ItemLootContainerController))]
    public class ResetLootLockOnPlayerRespawn : MonoBehaviour
    {
        private LocationContainer _location;
        private Assets.CodeBase.View.Controllers.Loot.ItemLootContainerController _loot;
        private bool _lockedInitial;

        [Inject]
        public void Construct(LocationContainer location) =>
            _location = location;

        private void Awake()
        {
            // This relies on injection having set _location before Awake runs.
            _location.OnPlayerRespawned += OnPlayerRespawn;
            _loot = GetComponent<Assets.CodeBase.View.Controllers.Loot.ItemLootContainerController>();
            _lockedInitial = _loot.Locked;
        }

        private void OnPlayerRespawn()
        {
            _loot.Locked = _lockedInitial;
            _loot.ResetOpenedState();
        }

        private void OnDestroy() =>
            _location.OnPlayerRespawned -= OnPlayerRespawn;
    }
}
