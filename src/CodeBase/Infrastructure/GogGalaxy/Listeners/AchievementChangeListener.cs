/*
 * Logs the name of each achievement the SDK reports as unlocked and keeps no state.
 */
using Galaxy.Api;
using UnityEngine;

namespace CodeBase.Infrastructure.GogGalaxy.Listeners
{
    class AchievementChangeListener : GlobalAchievementChangeListener
    {
        public override void OnAchievementUnlocked(string name)
        {
            Debug.Log("[GOG] Achievement \"" + name + "\" unlocked");
        }
    }
}
