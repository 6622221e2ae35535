/*
 * Keeps only the active parallax background and its group enabled. When ParallaxGrip reports a
 * change, and once at Initialize, it waits a frame. It then turns each room's background on if it
 * is the active one or shares a non-empty GroupName with it, and off otherwise. Backgrounds marked
 * IgnoreActiveRoomOptimization are left untouched.
 */
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Core.Parallax;
using Common;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Locations
{
    public class ActiveRoomWatcher : IInitializable
    {
        private readonly LocationContainer _location;
        private readonly ParallaxGrip _parallaxGrip;

        public ActiveRoomWatcher(LocationContainer location, ParallaxGrip parallaxGrip)
        {
            _location = location;
            _parallaxGrip = parallaxGrip;
            // Subscription happens in the constructor, so changes reported even before Initialize
            // trigger a refresh.
            _parallaxGrip.OnActiveBackgroundChanged += ActiveRoomChanged;
        }

        private void ActiveRoomChanged()
        {
            Delay.OneFrame(RefreshActive);
        }

        public void Initialize()
        {
            Delay.OneFrame(RefreshActive);
        }

        private void RefreshActive()
        {
            ParallaxBackground activeBackground = _parallaxGrip.ActiveBackground;

            foreach (ParallaxBackground background in _location.Rooms
                         .Select(r => r.Background)
                         .Where(background => !background.IgnoreActiveRoomOptimization))
            {
                // If activeBackground is null, no background equals it and SameGroup returns
                // false, so every non-ignored background is turned off.
                background.gameObject.SetActive(background == activeBackground || SameGroup(background, activeBackground));
            }
        }

        private bool SameGroup(ParallaxBackground a, ParallaxBackground b)
        {
            // A missing or empty group name never matches, so two ungrouped backgrounds are not
            // treated as one group.
            if(a == null || a.GroupName.IsNullOrEmpty())
                return false;
            
            if(b == null || b.GroupName.IsNullOrEmpty())
                return false;

            return a.GroupName == b.GroupName;
        }
    }
}
