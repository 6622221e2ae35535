/*
 * When this object is destroyed, Unity's OnDestroy callback destroys every object in Linked too; a
 * null or empty list does nothing.
 */
using System.Collections.Generic;

using UnityEngine;

using Assets.CodeBase.Common.Extensions;

namespace CodeBase.Common.Behaviors
{
    public class LinkedDestroy : MonoBehaviour
    {
        public List<GameObject> Linked;

        private void OnDestroy()
        {
            if (Linked.IsNullOrEmpty())
                return;

            for (var i = Linked.Count - 1; i >= 0; i--)
            {
                Destroy(Linked[i]);
            }
        }
    }
}
