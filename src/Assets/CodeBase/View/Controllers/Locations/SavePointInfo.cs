/*
 * Payload handed to a save window when it opens: the opening object's id and, for portals, its
 * TownPortal.
 */
using CodeBase.View.Controllers.Locations.Teleport;

namespace Assets.CodeBase.View.Controllers.Locations
{
    public class SavePointInfo
    {
        public string Id;
        public TownPortal TownPortal;
    }
}
