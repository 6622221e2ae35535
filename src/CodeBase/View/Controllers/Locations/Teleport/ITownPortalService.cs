/*
 * Teleports to a named level from a world position; TeleportBack takes no arguments.
 */
using UnityEngine;

namespace CodeBase.View.Controllers.Locations.Teleport
{
    public interface ITownPortalService
    {
        void Teleport(string toLevel, Vector3 from);
        void TeleportBack();
    }
}
