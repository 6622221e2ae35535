/*
 * Logs whether storing the user's stats and achievements succeeded or failed, with the failure
 * reason as a warning; nothing is kept or retried.
 */
using Galaxy.Api;
using UnityEngine;

namespace CodeBase.Infrastructure.GogGalaxy.Listeners
{
    public class StatsAndAchievementsStoreListener : GlobalStatsAndAchievementsStoreListener
    {
        public override void OnUserStatsAndAchievementsStoreFailure(IStatsAndAchievementsStoreListener.FailureReason failureReason)
        {
            Debug.LogWarning("[GOG] OnUserStatsAndAchievementsStoreFailure: " + failureReason);
        }
        
        public override void OnUserStatsAndAchievementsStoreSuccess()
        {
            Debug.Log("[GOG] OnUserStatsAndAchievementsStoreSuccess");
        }
    }
}
