/*
 * Drives the GOG Galaxy SDK through Zenject's lifecycle. Initialize starts the SDK and, on
 * success, initializes the achievement and storage wrappers, creates the auth and connection
 * listeners and requests sign-in. Tick lets the SDK process pending data each frame once
 * initialized, and Dispose tears everything down. If the first init fails, an asynchronous retry
 * with growing delays performs the same setup later. Sign-in results reach AuthenticationListener,
 * which calls back into RequestUserStatsAndAchievements.
 */
using CodeBase.Infrastructure.GogGalaxy.Listeners;
using Galaxy.Api;
using System;
using System.Threading.Tasks;
using UnityEngine;
using Zenject;

namespace CodeBase.Infrastructure.GogGalaxy
{
    public class GogGalaxyProvider : IInitializable, ITickable, IDisposable
    {
        public const string ClientID = "YOUR_GOG_CLIENT_ID";
        public const string ClientSecret = "YOUR_GOG_CLIENT_SECRET";
        /// <summary>
        /// Set only after GalaxyInstance.Init succeeds; Tick and Dispose do nothing while it is
        /// false.
        /// </summary>
        public bool Initialized { get; private set; }

        /// <summary>
        /// Created in the constructor, before the SDK is started, so they are never null even when
        /// init fails; Achievement is given this provider.
        /// </summary>
        public readonly GogAchievement Achievement;
        public readonly GogStorage Storage;

        //# listeners

        private AuthenticationListener _authenticationListener;
        /// <summary>
        /// Both listeners exist only after a successful init. DisposeListeners is reached only
        /// through Dispose, once Initialized is true.
        /// </summary>
        private GogServicesConnectionStateListener _gogServicesConnectionStateListener;

        //  # methods

        public GogGalaxyProvider()
        {
            Achievement = new GogAchievement(this);
            Storage = new GogStorage();
        }

        public void Initialize()
        {
            // On failure, TryGalaxyInit has already started the background retry, which runs the
            // remaining setup steps itself.
            if (!TryGalaxyInit()) return;

            Achievement.Initialize();
            Storage.Initialize();
            CreateListeners();
            SignInGalaxy();
        }

        public void Tick()
        {
            if (!Initialized) return;

            GalaxyInstance.ProcessData();
        }

        public void Dispose()
        {
            if (!Initialized) return;

            // Cleared first so that a repeated Dispose returns early.
            Initialized = false;

            Achievement.Dispose();
            Storage.Dispose();
            DisposeListeners();

            // The SDK is shut down only after the wrappers and listeners are disposed.
            GalaxyInstance.Shutdown(true);
            GalaxyInstance.ShutdownGameServer();
        }

        private void CreateListeners()
        {
            _authenticationListener = new AuthenticationListener(this);
            _gogServicesConnectionStateListener = new GogServicesConnectionStateListener();
        }

        private void DisposeListeners()
        {
            _authenticationListener.Dispose();
            _gogServicesConnectionStateListener.Dispose();
        }

        public void RequestUserStatsAndAchievements()
        {
            Debug.Log("[GOG] Requesting Stats and Achievements");

            // Any Galaxy error is logged as a warning and not rethrown.
            try {
                GalaxyInstance.Stats().RequestUserStatsAndAchievements();
            } catch (GalaxyInstance.Error e) {
                Debug.LogWarning("[GOG] Achievements definitions could not be retrieved for reason: " + e);
            }
        }

        private bool TryGalaxyInit()
        {
            try
            {
                var initParams = new InitParams(ClientID, ClientSecret);
                Debug.Log("[GOG] Init");
                GalaxyInstance.Init(initParams);
            }
            catch (GalaxyInstance.Error e)
            {
                Debug.LogWarning("[GOG] Failed to initialize GOG Galaxy: Error = " + e);
                // TryInit is async void and not awaited, so this returns false at once while the
                // retries continue afterwards.
                TryInit(2, 2, 10);
                return false;
            }

            Debug.Log("[GOG] Galaxy SDK was initialized");
            Initialized = true;
            return true;
        }

        private async void TryInit(int firstWait, int factor, int times)
        {
            var succeeded = false;

            // Starting at 1 gives times - 1 attempts. With (2, 2, 10) that is nine tries, after
            // waits of 2, 4, 8 and so on up to 512 seconds, about 17 minutes in all.
            for (var i = 1; i < times && !succeeded; i++)
            {
                await Task.Delay(firstWait * 1000);

                try
                {
                    Debug.Log("[GOG] Init");
                    GalaxyInstance.Init(new InitParams(ClientID, ClientSecret));
                    succeeded = true;
                }
                catch (GalaxyInstance.Error e)
                {
                    Debug.LogWarning("[GOG] Failed to initialize GOG Galaxy: Error = " + e);
                }

                firstWait *= factor;
            }

            // If every attempt fails, the provider stays uninitialized and only the warnings are
            // logged.
            if (!succeeded) return;

            Debug.Log("[GOG] Galaxy SDK was initialized");

            // Set before the setup calls, matching Initialize, where TryGalaxyInit sets it before
            // returning.
            Initialized = true;

            Achievement.Initialize();
            Storage.Initialize();
            CreateListeners();
            SignInGalaxy();
        }

        /// <summary>
        /// The outcome is reported to AuthenticationListener; the catch covers only errors thrown
        /// by the request itself.
        /// </summary>
        private void SignInGalaxy()
        {
            Debug.Log("[GOG] Signing user in using Galaxy client...");

            try {
                GalaxyInstance.User().SignInGalaxy();
            } catch (GalaxyInstance.Error e) {
                Debug.LogWarning("[GOG] SignInGalaxy failed for reason " + e);
            }
        }

        /// <summary>
        /// Any Galaxy error yields false; silent turns off every log call here, including the
        /// warning.
        /// </summary>
        public bool IsSignedIn(bool silent = false)
        {
            var result = false;

            if (!silent) Debug.Log("[GOG] Checking SignedIn status...");

            try {
                result = GalaxyInstance.User().SignedIn();

                if (!silent) Debug.Log("[GOG] User SignedIn: " + result);
            } catch (GalaxyInstance.Error e) {
                if (!silent) Debug.LogWarning($"[GOG] Could not check user signed in status for reason {e}");
            }

            return result;
        }

        /// <summary>
        /// Same pattern as IsSignedIn, but it asks whether the user is logged on.
        /// </summary>
        public bool IsLoggedOn(bool silent = false)
        {
            var result = false;

            if (!silent) Debug.Log("[GOG] Checking LoggedOn status...");
            
            try {
                result = GalaxyInstance.User().IsLoggedOn();

                if (!silent) Debug.Log("[GOG] User logged on: " + result);
            } catch (GalaxyInstance.Error e) {
                if (!silent) Debug.LogWarning($"[GOG] Could not check user logged on status for reason {e}");
            }

            return result;
        }
    }
}
