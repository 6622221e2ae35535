/*
 * Contract for copying onto another GameObject through CopyTo.
 */
using UnityEngine;

namespace Gameplay.BehaviourModules
{
    public interface ICopyable
    {
        void CopyTo(GameObject other);
    }
}
