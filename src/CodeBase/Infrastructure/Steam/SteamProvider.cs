/*
 * Starts the Steam API when the dependency container initializes this class, retries in the
 * background on failure, and reports achievements to Steam. Initialize either succeeds at once and
 * registers the stats callbacks, or starts TryInit, which waits, retries and then registers the
 * same callbacks. Initialized is the shared flag that other code reads before touching Steam, and
 * it stays false until an attempt succeeds.
 */
using System.Threading.Tasks;
using Assets.CodeBase.StaticData.EntityIds;
using Steamworks;
using UnityEngine;
using Zenject;

namespace CodeBase.Infrastructure.Steam
{
    public class SteamProvider : IInitializable
    {
        /// <summary>
        /// The Callback objects are kept in fields so the handlers stay registered while this
        /// provider holds them.
        /// </summary>
        private Callback<UserStatsReceived_t> m_UserStatsReceived;
        private Callback<UserStatsStored_t> m_UserStatsStored;
        private Callback<UserAchievementStored_t> m_UserAchievementStored;
        /// <summary>
        /// Compared against the game id that each stored-stats and achievement callback carries. A
        /// mismatch makes the handler skip the callback or warn.
        /// </summary>
        private ulong _gameId;

        public bool Initialized { get; private set; }

        /// <summary>
        /// Zenject calls this through IInitializable after the container is built.
        /// </summary>
        public void Initialize()
        {
            Initialized = SteamAPI.Init();
            if (Initialized == false)
            {
                Debug.LogWarning(
                    "[Steamworks.NET] SteamAPI_Init() failed. Refer to Valve's documentation or the comment above this line for more information.");
                // TryInit is async void and is not awaited, so Initialize returns at once with
                // Initialized still false while the retries run in the background.
                TryInit(2, 2, 10);
            }
            else
            {
                Debug.Log("[Steamworks.NET] SteamAPI_Init() Completed.");
                // Stats are requested before the handlers are created. The received-stats result
                // is only delivered later, through SteamAPI.RunCallbacks, so handlers created
                // right after the request still get it.
                SteamUserStats.RequestCurrentStats();
                m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
                m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
                m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);
            }
        }

        /// <summary>
        /// Uses the enum member's name as the Steam achievement API name, so renaming a member
        /// changes which achievement is set. StoreStats then uploads the change and later raises
        /// the stored callbacks.
        /// </summary>
        public void UpdateAchievement(AchievementTypeId achievementTypeId)
        {
            Debug.Log("[Steamworks.NET] AchievementTypeId send " + achievementTypeId);
            SteamUserStats.SetAchievement(achievementTypeId.ToString());
            SteamUserStats.StoreStats();
        }

        /// <summary>
        /// Makes up to times minus 1 attempts, stopping at the first success, with waits growing
        /// geometrically. With 2, 2, 10 that is at most nine attempts after 2, 4, 8 and so on up
        /// to 512 seconds, about 17 minutes in total.
        /// </summary>
        private async void TryInit(int firstWait, int factor, int times)
        {
            for (int i = 1; i < times; i++)
            {
                await Task.Delay(firstWait * 1000);
                // The loop stops after a successful Init, and the callbacks below
                // are registered whether or not any attempt succeeded.
                Initialized = SteamAPI.Init();
                if (Initialized)
                    break;
                firstWait *= factor;
            }
            Debug.LogWarning("[Steamworks.NET] TryInit() Completed.");
            SteamUserStats.RequestCurrentStats();
            m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
            m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
            m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);
        }
        
        /// <summary>
        /// Returns false when Steam asks for the game to be relaunched through the Steam client or
        /// when the native library cannot be loaded, and true otherwise.
        /// </summary>
        private static bool OpenedAppWithSteam()
        {
            try
            {
                if (SteamAPI.RestartAppIfNecessary(AppId_t.Invalid))
                    return false;
            }
            catch (System.DllNotFoundException e)
            {
                Debug.LogWarning("[Steamworks.NET] Could not load [lib]steam_api.dll/so/dylib. It's likely not in the correct location. Refer to the README for more details.\n" + e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ignores the callback until Initialized is true and otherwise only logs.
        /// OnUserStatsStored also calls it directly with a callback that it builds itself.
        /// </summary>
        private void OnUserStatsReceived(UserStatsReceived_t callback)
        {
            if (!Initialized)
                return;

            Debug.Log("[Steamworks.NET] StoreStats - OnUserStatsReceived");
        }

        /// <summary>
        /// Handles the result of StoreStats. OK only logs. InvalidParam logs and passes a
        /// constructed received-stats callback, carrying OK and _gameId, into OnUserStatsReceived.
        /// Any other result logs its code.
        /// </summary>
        private void OnUserStatsStored(UserStatsStored_t callback)
        {
            if (_gameId == callback.m_nGameID)
            {
                if (EResult.k_EResultOK == callback.m_eResult)
                {
                    Debug.Log("[Steamworks.NET]StoreStats - success");
                }
                else if (EResult.k_EResultInvalidParam == callback.m_eResult)
                {
                    Debug.Log("[Steamworks.NET]StoreStats - some failed to validate");
                    UserStatsReceived_t pCallback = new UserStatsReceived_t
                    {
                        m_eResult = EResult.k_EResultOK,
                        m_nGameID = _gameId
                    };
                    OnUserStatsReceived(pCallback);
                }
                else
                {
                    Debug.Log("[Steamworks.NET]StoreStats - failed, " + callback.m_eResult);
                }
            }
        }

        private void OnAchievementStored(UserAchievementStored_t callback)
        {
            Debug.Log($"[Steamworks.NET]Achievement OnAchievementStored, _gameId - {_gameId} m_nGameID - {callback.m_nGameID}");
            if (_gameId == (ulong)callback.m_nGameID)
            {
                // Steam reports a max progress of zero for an achievement that was unlocked and a
                // non-zero max for a progress notification, which is how the two messages are told
                // apart.
                if (callback.m_nMaxProgress == 0)
                {
                    Debug.Log("[Steamworks.NET]Achievement '" + callback.m_rgchAchievementName + "' unlocked!");
                }
                else
                {
                    Debug.Log("[Steamworks.NET]Achievement '" + callback.m_rgchAchievementName + "' progress callback, (" + callback.m_nCurProgress + "," + callback.m_nMaxProgress + ")");
                }
            }
            else
            {
                Debug.LogWarning("[Steamworks.NET]Achievement _gameId != callback.m_nGameID!");
            }
        }
    }
}
