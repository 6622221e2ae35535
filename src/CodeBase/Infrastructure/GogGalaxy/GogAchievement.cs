/*
 * Unlocks platform achievements through the GOG Galaxy SDK and owns three SDK listeners for the
 * lifetime of its Zenject scope. Initialize creates the listeners and Dispose releases them.
 * UpdateAchievement sets and stores one achievement, and logs a warning instead of throwing when
 * the SDK reports an error.
 */
using System;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Infrastructure.GogGalaxy.Listeners;
using Galaxy.Api;
using UnityEngine;
using Zenject;

namespace CodeBase.Infrastructure.GogGalaxy
{
    public class GogAchievement : IInitializable, IDisposable
    {
        private AchievementChangeListener _achievementChangeListener;
        private StatsAndAchievementsStoreListener _achievementsStoreListener;
        private UserStatsAndAchievementsRetrieveListener _userStatsAndAchievementsRetrieveListener;
        private readonly GogGalaxyProvider _gogGalaxyProvider;

        public GogAchievement(GogGalaxyProvider gogGalaxyProvider)
        {
            _gogGalaxyProvider = gogGalaxyProvider;
        }

        public void Initialize() =>
            ListenersInit();

        public void Dispose() =>
            ListenersDispose();


        private void ListenersInit()
        {
            _achievementChangeListener = new AchievementChangeListener();
            _achievementsStoreListener = new StatsAndAchievementsStoreListener();
            _userStatsAndAchievementsRetrieveListener = new UserStatsAndAchievementsRetrieveListener();
        }

        /// <summary>
        /// Expects Initialize to have run first; before that the listener fields are null and these
        /// calls throw.
        /// </summary>
        private void ListenersDispose()
        {
            _achievementChangeListener.Dispose();
            _achievementsStoreListener.Dispose();
            _userStatsAndAchievementsRetrieveListener.Dispose();
        }


        public void UpdateAchievement(AchievementTypeId achievementTypeId)
        {
            Debug.Log("[GOG] Trying to unlock achievement " + achievementTypeId);

            // A GalaxyInstance.Error raised by the provider checks or by the Stats calls is caught
            // and logged as a warning, so that error type never reaches the caller.
            try
            {
                _gogGalaxyProvider.IsSignedIn();
                _gogGalaxyProvider.IsLoggedOn();

                // The achievement key sent is the enum member's name as returned by ToString().
                GalaxyInstance.Stats().SetAchievement(achievementTypeId.ToString());
                // Runs after SetAchievement so the store request includes the unlock that was just
                // set.
                GalaxyInstance.Stats().StoreStatsAndAchievements();
            }
            catch (GalaxyInstance.Error galaxyError)
            {
                Debug.LogWarning("[GOG] Achievement " + achievementTypeId + " could not be unlocked for reason: " +
                                 galaxyError);
            }
        }
    }
}
