// Plain stand-in for Steamworks.NET (Steam store/sign-in API): no Steam client is running, so Init fails and nothing is stored or unlocked.
using System.Text;

namespace Steamworks
{
    public delegate void SteamAPIWarningMessageHook_t(int nSeverity, StringBuilder pchDebugText);

    public enum EResult
    {
        k_EResultNone = 0,
        k_EResultOK = 1,
        k_EResultFail = 2,
        k_EResultInvalidParam = 8
    }

    public struct AppId_t
    {
        public static readonly AppId_t Invalid = new AppId_t(0);

        public uint m_AppId;

        public AppId_t(uint value)
        {
            m_AppId = value;
        }
    }

    public static class SteamAPI
    {
        public static bool Init() => false;

        /// <summary>
        /// Always false, so the caller never quits to be relaunched through Steam, as the real call
        /// asks when the game was started outside it.
        /// </summary>
        public static bool RestartAppIfNecessary(AppId_t unOwnAppID) => false;

        public static void RunCallbacks()
        {
        }

        public static void Shutdown()
        {
        }
    }

    public static class SteamClient
    {
        public static void SetWarningMessageHook(SteamAPIWarningMessageHook_t pFunction)
        {
        }
    }

    public static class SteamUser
    {
        public static bool BLoggedOn() => false;
    }

    public static class SteamUserStats
    {
        public static bool RequestCurrentStats() => false;

        public static bool SetAchievement(string pchName) => false;

        public static bool StoreStats() => false;
    }

    public static class SteamRemoteStorage
    {
        /// <summary>
        /// Reports 0 bytes and leaves the buffer untouched; the real call fills it with the stored
        /// file.
        /// </summary>
        public static int FileRead(string pchFile, byte[] pvData, int cubDataToRead) => 0;

        public static bool FileWrite(string pchFile, byte[] pubData, int cubData) => false;
    }

    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserStatsStored_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
        public string m_rgchAchievementName;
        public uint m_nCurProgress;
        public uint m_nMaxProgress;
    }

    /// <summary>
    /// Registers a handler for a Steam callback; with no client running none is ever dispatched.
    /// </summary>
    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        private readonly DispatchDelegate _func;

        private Callback(DispatchDelegate func)
        {
            _func = func;
        }

        public static Callback<T> Create(DispatchDelegate func) => new Callback<T>(func);
    }
}
