using System;
using System.Linq;
using System.Threading;
using Assets.CodeBase.View.Controllers;
using CodeBase.Data.Services;
using CodeBase.Infrastructure.States.GameStates;
using CodeBase.View.UI.Cinematics;
using Data.Services;
using Infrastructure.States;
using Infrastructure.States.GameStates;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using View.Cinematics;
using View.Controllers;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// The jobs that leave the session (the location, the profile, the app): they run after every
    /// other class, each going on from where the one before left.
    /// </summary>
    [TestCaseOrderer("Game.Tests.AsWritten", "Game.Tests")]
    public class TeardownTests
    {
        private static GameStateMachine States => Booted.Resolve<GameStateMachine>();

        // File reads finish on the thread pool, in real time, not in frames.
        private static void RunFramesUntil(Func<bool> condition) =>
            Booted.RunFramesUntil(() => { Thread.Sleep(1); return condition(); }, 2000);

        // The test location, built in code, is kept through the scene loads as a scene would be loaded again.
        private static void KeepLocation()
        {
            _ = Location.Container;
            foreach (GameObject root in SceneManager.GetSceneByName("Location").GetRootGameObjects())
                Object.DontDestroyOnLoad(root);
        }

        // The location's loop, as the pause menu and the cinematics find it.
        private static void EnterTheLocationLoop()
        {
            if (States.ActiveStateType != typeof(LocationLoopState))
                States.Enter<LocationLoopState>();
        }

        [Fact]
        public void IntroEndsInANewGameOnItsStartScene()
        {
            // The start ends in the splashscreen first; the test location is kept for the pause menu.
            Booted.RunFramesUntil(() => Booted.LoadedScenes.Contains("Splashscreen"));
            KeepLocation();
            string profile = "new-" + Guid.NewGuid().ToString("N");
            Booted.Resolve<ICurrentProfileService>().Value = profile;
            States.Enter<IntroState>();
            Booted.RunFramesUntil(() => SceneManager.GetActiveScene().name == "Intro", 20);
            IntroPlayer intro = InfrastructureTests.Make<IntroPlayer>(i => i.VideoPlayer = i.gameObject.AddComponent<VideoPlayer>());
            intro.VideoPlayer.clip = new VideoClip { length = 0.1 };

            intro.gameObject.SetActive(true);
            RunFramesUntil(() => States.ActiveStateType == typeof(LocationEnterState));

            Assert.Equal("UnclesHome", SceneManager.GetActiveScene().name);
            Assert.Equal(profile, Booted.Resolve<IProgressService>().Progress.Profile);
            Assert.Equal("UnclesHome", Booted.Resolve<IProgressService>().Progress.World.PositionOnLevel.Level);
        }

        [Fact]
        public void PauseMenuRestoresTheBackupThroughAHardReload()
        {
            IProgressService progress = Booted.Resolve<IProgressService>();
            progress.Progress.StatsData.DeathCount = 7;
            bool backedUp = false;
            Booted.Resolve<IReadWriteProgressService>().DoBackup(progress.Progress).Then(() => backedUp = true);
            RunFramesUntil(() => backedUp);
            progress.Progress.StatsData.DeathCount = 0;
            EnterTheLocationLoop();
            PauseMenu pause = InfrastructureTests.Make<PauseMenu>(container: Location.Container);

            pause.gameObject.SetActive(true);
            pause.RestoreButton.onClick.Invoke();
            pause.AlertDialog.OkButton.onClick.Invoke();
            RunFramesUntil(() => States.ActiveStateType == typeof(LocationEnterState));

            Assert.Equal("Main", Booted.LoadedScenes[Booted.LoadedScenes.Count - 2]);
            Assert.Equal(7, progress.Progress.StatsData.DeathCount);
        }

        [Fact]
        public void PauseMenuLeavesForTheMainMenu()
        {
            EnterTheLocationLoop();
            PauseMenu pause = InfrastructureTests.Make<PauseMenu>(container: Location.Container);

            pause.gameObject.SetActive(true);
            pause.BackToMainMenu.onClick.Invoke();
            pause.AlertDialog.OkButton.onClick.Invoke();
            Booted.RunFramesUntil(() => SceneManager.GetActiveScene().name == "Main Menu", 20);

            Assert.Equal(typeof(MainMenuState), States.ActiveStateType);
            Assert.Equal(new[] { "Main", "Main Menu" }, Booted.LoadedScenes.Skip(Booted.LoadedScenes.Count - 2));
        }

        [Fact]
        public void TheBadEndingPlaysItsCinematicThenTheCreditsLoad()
        {
            // Continue: the profile has saves, so the intro goes straight to its location.
            States.Enter<IntroState>();
            RunFramesUntil(() => States.ActiveStateType == typeof(LocationEnterState));
            EnterTheLocationLoop();

            States.Enter<CinematicBlackoutState, CinematicId>(CinematicId.TheBadEnding);
            Booted.RunFramesUntil(() => SceneManager.GetActiveScene().name == "Cinematic", 200);
            Assert.Equal("Cinematic", Booted.LoadedScenes.Last());
            // The cinematic scene's player, at the end of its clip.
            Booted.Resolve<CinematicBlackoutState>().CinematicEnd();
            Booted.RunFramesUntil(() => SceneManager.GetActiveScene().name == "Credits", 20);

            Assert.Equal("Credits", Booted.LoadedScenes.Last());
            Assert.Null(Assets.CodeBase.Gameplay.Player.Get);
        }

        [Fact]
        public void MainMenuQuitsTheGame()
        {
            MainMenuView menu = InfrastructureTests.Make<MainMenuView>();

            menu.gameObject.SetActive(true);
            menu.QuitButton.onClick.Invoke();

            Assert.True(EngineLoop.QuitRequested);
        }
    }
}
