// Plain stand-in for the GOG Galaxy SDK (Galaxy.Api): no Galaxy client is running, so Init and every service call throw GalaxyInstance.Error.
using System;

namespace Galaxy.Api
{
    public class InitParams
    {
        public readonly string ClientID;
        public readonly string ClientSecret;

        public InitParams(string clientID, string clientSecret)
        {
            ClientID = clientID;
            ClientSecret = clientSecret;
        }
    }

    public class GalaxyID
    {
        public readonly ulong Value;

        public GalaxyID(ulong value)
        {
            Value = value;
        }

        public override string ToString() => Value.ToString();
    }

    public static class GalaxyInstance
    {
        public class Error : ApplicationException
        {
            public Error(string message) : base(message)
            {
            }
        }

        private const string NotRunning = "Galaxy client is not running";

        public static void Init(InitParams initParams) => throw new Error(NotRunning);

        public static void ProcessData() => throw new Error(NotRunning);

        /// <summary>
        /// Does nothing here. In the SDK it shuts Galaxy down, and unloads its native module when
        /// unloadModule is true.
        /// </summary>
        public static void Shutdown(bool unloadModule)
        {
        }

        public static void ShutdownGameServer()
        {
        }

        public static IStats Stats() => throw new Error(NotRunning);

        public static IUser User() => throw new Error(NotRunning);

        public static IStorage Storage() => throw new Error(NotRunning);
    }

    public abstract class IStats
    {
        public abstract void RequestUserStatsAndAchievements();
        public abstract void SetAchievement(string name);
        public abstract void StoreStatsAndAchievements();
    }

    public abstract class IUser
    {
        public abstract void SignInGalaxy();
        public abstract bool SignedIn();
        public abstract bool IsLoggedOn();
        public abstract GalaxyID GetGalaxyID();
    }

    public abstract class IStorage
    {
        public abstract uint GetSharedFileSize(ulong sharedFileID);
        public abstract uint SharedFileRead(ulong sharedFileID, byte[] data, uint dataSize);
        public abstract void SharedFileClose(ulong sharedFileID);
        public abstract void FileWrite(string fileName, byte[] data, uint dataSize);
        public abstract uint GetDownloadedSharedFileCount();
        public abstract ulong GetDownloadedSharedFileByIndex(uint index);
        public abstract GalaxyID GetSharedFileOwner(ulong sharedFileID);
        public abstract string GetSharedFileName(ulong sharedFileID);
        public abstract void DownloadSharedFile(ulong sharedFileID, ISharedFileDownloadListener listener);
    }

    public enum GogServicesConnectionState
    {
        GOG_SERVICES_CONNECTION_STATE_UNDEFINED,
        GOG_SERVICES_CONNECTION_STATE_CONNECTED,
        GOG_SERVICES_CONNECTION_STATE_DISCONNECTED,
        GOG_SERVICES_CONNECTION_STATE_AUTH_LOST
    }

    /// <summary>
    /// Base of the listeners; nothing is ever dispatched to them.
    /// </summary>
    public abstract class GalaxyListener : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }

    public abstract class IAuthListener : GalaxyListener
    {
        public enum FailureReason
        {
            FAILURE_REASON_UNDEFINED,
            FAILURE_REASON_GALAXY_SERVICE_NOT_AVAILABLE,
            FAILURE_REASON_GALAXY_SERVICE_NOT_SIGNED_IN,
            FAILURE_REASON_CONNECTION_FAILURE
        }

        public abstract void OnAuthSuccess();
        public abstract void OnAuthFailure(FailureReason failureReason);
        public abstract void OnAuthLost();
    }

    /// <summary>
    /// The SDK's Global listeners register themselves for callbacks when constructed and unregister
    /// on Dispose. This one and the other Global listeners here register nothing.
    /// </summary>
    public abstract class GlobalAuthListener : IAuthListener
    {
    }

    public abstract class IAchievementChangeListener : GalaxyListener
    {
        public abstract void OnAchievementUnlocked(string name);
    }

    public abstract class GlobalAchievementChangeListener : IAchievementChangeListener
    {
    }

    public abstract class IGogServicesConnectionStateListener : GalaxyListener
    {
        public abstract void OnConnectionStateChange(GogServicesConnectionState connectionState);
    }

    public abstract class GlobalGogServicesConnectionStateListener : IGogServicesConnectionStateListener
    {
    }

    public abstract class ISharedFileDownloadListener : GalaxyListener
    {
        public enum FailureReason
        {
            FAILURE_REASON_UNDEFINED,
            FAILURE_REASON_CONNECTION_FAILURE
        }

        public abstract void OnSharedFileDownloadSuccess(ulong sharedFileID, string fileName);
        public abstract void OnSharedFileDownloadFailure(ulong sharedFileID, FailureReason failureReason);
    }

    public abstract class GlobalSharedFileDownloadListener : ISharedFileDownloadListener
    {
    }

    public abstract class ISpecificUserDataListener : GalaxyListener
    {
        public abstract void OnSpecificUserDataUpdated(GalaxyID userID);
    }

    public abstract class IStatsAndAchievementsStoreListener : GalaxyListener
    {
        public enum FailureReason
        {
            FAILURE_REASON_UNDEFINED,
            FAILURE_REASON_CONNECTION_FAILURE
        }

        public abstract void OnUserStatsAndAchievementsStoreSuccess();
        public abstract void OnUserStatsAndAchievementsStoreFailure(FailureReason failureReason);
    }

    public abstract class GlobalStatsAndAchievementsStoreListener : IStatsAndAchievementsStoreListener
    {
    }

    public abstract class IUserStatsAndAchievementsRetrieveListener : GalaxyListener
    {
        public enum FailureReason
        {
            FAILURE_REASON_UNDEFINED,
            FAILURE_REASON_CONNECTION_FAILURE
        }

        public abstract void OnUserStatsAndAchievementsRetrieveSuccess(GalaxyID userID);
        public abstract void OnUserStatsAndAchievementsRetrieveFailure(GalaxyID userID, FailureReason failureReason);
    }

    public abstract class GlobalUserStatsAndAchievementsRetrieveListener : IUserStatsAndAchievementsRetrieveListener
    {
    }
}
