/*
 * Hands out the configured ThrowForce entries in round-robin order.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.Magician.Behaviours;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules
{
    public class ThrowForceSettings : MonoBehaviour
    {
        public List<ThrowForce> Forces;
        private int _currentIndex;

        public ThrowForce PickNext()
        {
            // With three forces, successive calls return entries 0, 1, 2, 0. An empty list throws
            // on the modulo.
            var force = Forces[_currentIndex % Forces.Count];
            _currentIndex += 1;
            return force;
        }
    }
}
