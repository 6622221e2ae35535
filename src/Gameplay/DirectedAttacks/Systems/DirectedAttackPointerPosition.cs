/*
 * Value pair of a pointer position and the point to look at.
 */
using UnityEngine;

namespace Gameplay.DirectedAttacks.Systems
{
    public struct DirectedAttackPointerPosition
    {
        public Vector3 Position;
        public Vector3 LookAtPoint;
    }
}
