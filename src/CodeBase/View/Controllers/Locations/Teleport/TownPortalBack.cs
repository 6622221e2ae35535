/*
 * A return portal that stays active only while progress holds town-portal data, and that asks the
 * portal service to send the hero back. On enable, it deactivates itself if no data is stored, and
 * it makes any SaveObjectActiveState component on the object record the resulting state.
 */
using Assets.CodeBase.Common.Facade;
using Assets.CodeBase.Data.World;
using Gameplay.BehaviourModules;
using Data.Services;
using UnityEngine;
using Zenject;

namespace CodeBase.View.Controllers.Locations.Teleport
{
    public class TownPortalBack : Assets.CodeBase.View.Controllers.ControllerBase
    {
        public Transform HeroPosition;

        private IProgressService _progressService;
        private ITownPortalService _portalService;

        [Inject]
        private void Construct(ITownPortalService portalService, IProgressService progressService)
        {
            _portalService = portalService;
            _progressService = progressService;
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            // With no stored portal data, the object switches itself straight back off while being
            // enabled.
            gameObject.SetActive(ReasonForActivation());
            GetComponent<SaveObjectActiveState>()?.ForceUpdateProgress();
        }

        public void Teleport()
        {
            // Without stored data there is no destination, so nothing happens.
            if (_progressService.Progress.World.TownPortalData == null)
                return;
            
            // The active state is saved before TeleportBack, which clears the portal data.
            GetComponent<SaveObjectActiveState>()?.ForceUpdateProgress();
            _portalService.TeleportBack();
        }

        private bool ReasonForActivation() => _progressService.Progress.World.TownPortalData != null;
    }
}
