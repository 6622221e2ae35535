/*
 * When Teleport is called, this hands a scene name and the world position of HeroPosition to the
 * injected portal service, which does all of the travelling.
 */
using Assets.CodeBase.View.Controllers;
using UnityEngine;
using Zenject;

namespace CodeBase.View.Controllers.Locations.Teleport
{
    public class TownPortal : ControllerBase
    {
        public string TeleportTo;
        public Transform HeroPosition;

        private ITownPortalService _portalService;

        [Inject]
        private void Construct(ITownPortalService portalService) =>
            _portalService = portalService;

        public void Teleport() =>
            _portalService.Teleport(TeleportTo, HeroPosition.transform.position);
    }
}
