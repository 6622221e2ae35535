/*
 * Extension that drops the z of a Vector3 and returns its x and y as a Vector2.
 */
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects.Traps.SnotTrap
{
    public static class Vector2Extension
    {
        public static Vector2 XY(this Vector3 vector3)
        {
            return new Vector2(vector3.x, vector3.y);
        }
    }
}
