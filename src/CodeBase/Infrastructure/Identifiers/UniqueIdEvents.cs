/*
 * Static event hub where internal code calls OnCreated to pass a UniqueId to Created subscribers.
 * With no subscribers, the null-conditional call does nothing.
 */
using System;
using Infrastructure.Identifiers;

namespace CodeBase.Infrastructure.Identifiers
{
    public static class UniqueIdEvents
    {
        public static event Action<UniqueId> Created;

        internal static void OnCreated(UniqueId uniqueId) =>
            Created?.Invoke(uniqueId);
    }
}
