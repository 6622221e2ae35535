/*
 * Receives sign-in results for a GogGalaxyProvider. On success it logs the Galaxy user ID,
 * confirms the signed-in state through the provider, then has the provider request stats and
 * achievements. Failure and loss of authorization are only logged, with no retry and no change to
 * the provider.
 */
using Galaxy.Api;
using UnityEngine;

namespace CodeBase.Infrastructure.GogGalaxy.Listeners
{
    public class AuthenticationListener : GlobalAuthListener
    {
        private readonly GogGalaxyProvider _gogGalaxyProvider;
        
        public AuthenticationListener(GogGalaxyProvider gogGalaxyProvider)
        {
            _gogGalaxyProvider = gogGalaxyProvider;
        }

        public override void OnAuthSuccess()
        {
            var id = GalaxyInstance.User().GetGalaxyID();

            Debug.Log("[GOG] Successfully signed in as user: " + id);

            if (_gogGalaxyProvider.IsSignedIn())
            {
                _gogGalaxyProvider.RequestUserStatsAndAchievements();
            }
        }

        public override void OnAuthFailure(IAuthListener.FailureReason failureReason)
        {
            Debug.LogWarning("[GOG] Failed to sign in for reason " + failureReason);
        }

        public override void OnAuthLost()
        {
            Debug.LogWarning("[GOG] Authorization lost");
        }
    }
}
