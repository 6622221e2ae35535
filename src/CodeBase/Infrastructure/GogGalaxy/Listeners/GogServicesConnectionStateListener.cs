/*
 * Logs each change in the connection state to GOG services and keeps no state.
 */
using Galaxy.Api;
using UnityEngine;

namespace CodeBase.Infrastructure.GogGalaxy.Listeners
{
    public class GogServicesConnectionStateListener : GlobalGogServicesConnectionStateListener
    {
        public override void OnConnectionStateChange(GogServicesConnectionState connected)
        {
            Debug.Log("[GOG] Connection state to GOG services changed to " + connected);
        }
    }
}
