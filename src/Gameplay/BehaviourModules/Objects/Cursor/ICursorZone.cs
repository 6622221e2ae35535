/*
 * Tests whether a 2D position lies inside the zone, returning a bool.
 */
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects.Cursor
{
    public interface ICursorZone
    {
        bool Inside(Vector2 position);
    }
}
