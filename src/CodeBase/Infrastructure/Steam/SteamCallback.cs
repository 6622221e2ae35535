/*
 * Registers a logging hook for Steam API warnings. While the object is enabled, Update pumps Steam
 * callbacks every frame, and the API is shut down when the object is destroyed.
 */
using System.Text;
using AOT;
using Steamworks;
using UnityEngine;

namespace CodeBase.Infrastructure.Steam
{
    public class SteamCallback : MonoBehaviour
    {
        /// <summary>
        /// Holding the delegate in a field keeps it referenced while native code may still call it.
        /// </summary>
        private SteamAPIWarningMessageHook_t _steamAPIWarningMessageHook;

        /// <summary>
        /// The attribute marks the method as callable from native code in ahead-of-time builds,
        /// which is required for a static method passed to a native hook.
        /// </summary>
        [MonoPInvokeCallback(typeof(SteamAPIWarningMessageHook_t))]
        protected static void SteamAPIDebugTextHook(int nSeverity, StringBuilder pchDebugText) => 
            Debug.LogWarning(pchDebugText);

        /// <summary>
        /// Both this constructor and OnEnable register the hook only while the field is null, so
        /// each instance registers at most once.
        /// </summary>
        public SteamCallback()
        {
            if (_steamAPIWarningMessageHook == null)
            {
                _steamAPIWarningMessageHook = SteamAPIDebugTextHook;
                SteamClient.SetWarningMessageHook(_steamAPIWarningMessageHook);
            }
        }
        
        private void OnEnable()
        {
            if (_steamAPIWarningMessageHook == null)
            {
                _steamAPIWarningMessageHook = SteamAPIDebugTextHook;
                SteamClient.SetWarningMessageHook(_steamAPIWarningMessageHook);
            }
        }
        
        private void OnDestroy() => 
            SteamAPI.Shutdown();

        private void Update() => 
            SteamAPI.RunCallbacks();
    }
}
