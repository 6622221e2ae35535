/*
 * Memory pool whose destroy hook skips items that are already destroyed or null. Otherwise it
 * destroys the item's whole GameObject, not just the component.
 */
using Common.Extensions;
using UnityEngine;
using Zenject;

namespace CodeBase.Infrastructure.Injection
{
    public class SafeDestroyPool<TComponent> : MonoMemoryPool<TComponent>
        where TComponent : Component
    {
        protected override void OnDestroyed(TComponent item)
        {
            if (item.IsDestroyedOrNull())
                return;
            
            Object.Destroy(item.gameObject);
        }
    }
}
