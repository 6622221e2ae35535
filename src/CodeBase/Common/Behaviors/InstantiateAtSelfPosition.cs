/*
 * Spawns a copy of every prefab in Prefabs at this object's current world position with identity
 * rotation, handing each one to Injected.Instantiate.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

using Assets.CodeBase.Infrastructure;

namespace CodeBase.Common.Behaviors
{
    public class InstantiateAtSelfPosition : MonoBehaviour
    {
        public List<GameObject> Prefabs;

        /// <summary>
        /// UsedImplicitly tells JetBrains tooling that callers exist outside code, such as a
        /// serialized Unity event.
        /// </summary>
        [UsedImplicitly]
        public void Instantiate()
        {
            foreach (var prefab in Prefabs)
            {
                Injected.Instantiate(prefab, transform.position, Quaternion.identity);
            }
        }
    }
}
