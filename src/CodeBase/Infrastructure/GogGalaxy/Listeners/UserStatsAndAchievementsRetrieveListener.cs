/*
 * Records whether the last retrieval of a user's stats and achievements succeeded. Retrieved
 * starts false, becomes true on success and returns to false on any later failure; each outcome is
 * logged with the user ID.
 */
using Galaxy.Api;
using UnityEngine;

namespace CodeBase.Infrastructure.GogGalaxy.Listeners
{
    public class UserStatsAndAchievementsRetrieveListener : GlobalUserStatsAndAchievementsRetrieveListener
    {
        public bool Retrieved;

        public override void OnUserStatsAndAchievementsRetrieveSuccess(GalaxyID userID)
        {
            Retrieved = true;
            Debug.Log("[GOG] User " + userID + " stats and achievements retrieved");
        }

        public override void OnUserStatsAndAchievementsRetrieveFailure(GalaxyID userID, IUserStatsAndAchievementsRetrieveListener.FailureReason failureReason)
        {
            Retrieved = false;
            Debug.LogWarning("[GOG] User " + userID + " stats and achievements could not be retrieved, for reason " + failureReason);
        }
    }
}
