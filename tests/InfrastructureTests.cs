/*
 * Integration tests that run against the booted game and its dependency container, covering save
 * files on disk, save migration, sound and language settings, profile menus, achievements, the
 * in-game console and the splashscreen and scene flow. Read and Wait turn promise-based calls into
 * blocking ones by pumping frames until a flag set in the promise callback turns true. Make builds
 * inactive scene objects, fills their empty inspector fields through a private static method on
 * Start.Host, and injects them. LoadingScenes wraps the tests that change scenes and restores the
 * splashscreen, the current profile, the sound and the cursor afterwards. The tests share global
 * state (PlayerPrefs, the saves folder, the current profile, the mixer), so most of them put back
 * what they change.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Assets.CodeBase.Gameplay.Managers;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.Achievements.Systems;
using CodeBase.View.Controllers.Profiles;
using Assets.CodeBase.Data;
using Assets.CodeBase.View.Controllers;
using CodeBase.Data;
using CodeBase.Data.Migration;
using CodeBase.Data.Services;
using CodeBase.Settings;
using CodeBase.Sound;
using CodeBase.View.Controllers;
using Common.Serialization;
using Data.Services;
using I2.Loc;
using Infrastructure.States;
using Infrastructure.States.GameStates;
using RSG;
using StaticData.Data;
using TMPro;
using UnityEngine.Video;
using View.Cinematics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using View.Controllers;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class InfrastructureTests
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each call yields a profile, and
        /// so a saves folder, that no other test uses.
        /// </summary>
        private static string NewProfile() => "test-" + Guid.NewGuid().ToString("N");

        // File reads and writes finish on the thread pool, in real time, not in frames.
        private static void RunFramesUntil(Func<bool> condition) =>
            Booted.RunFramesUntil(() => { Thread.Sleep(1); return condition(); }, 2000);

        internal static ProgressData Read(string profile)
        {
            ProgressData progress = null;
            bool done = false;
            // The flag is set after progress inside the callback, so once the loop sees done the
            // value is already stored; a profile with no saves gets a freshly initialized
            // progress.
            Booted.Resolve<IReadWriteProgressService>().ReadOrInitialize(profile).Then(p => { progress = p; done = true; });
            RunFramesUntil(() => done);
            // If the 2000-frame bound ran out, the test fails here instead of going on with a null
            // progress.
            Assert.True(done);
            return progress;
        }

        private static void Wait(IPromise promise)
        {
            // Same pattern as Read for promises without a value: a promise that never resolves
            // fails the assertion after the frame bound instead of hanging.
            bool done = false;
            promise.Then(() => done = true);
            RunFramesUntil(() => done);
            Assert.True(done);
        }

        // A scene object as the scene holds it: its empty inspector fields filled as the start fills
        // them, every part injected (by the project's container unless another is given), inactive
        // until the test enables it.
        internal static T Make<T>(Action<T> set = null, Zenject.DiContainer container = null) where T : Component
        {
            var root = new GameObject(typeof(T).Name);
            // The object is deactivated before AddComponent, so the new component's Awake and
            // OnEnable wait until the test activates it.
            root.SetActive(false);
            T component = root.AddComponent<T>();
            // The caller's values are set before the filling, so those fields are no longer empty
            // and are left as the caller set them.
            set?.Invoke(component);
            // GetMethod finds the non-public static method by name only; if it were renamed,
            // GetMethod would return null and Invoke would throw.
            typeof(Start.Host).GetMethod("FillInspectorFields", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .Invoke(null, new object[] { component, 3 });
            // The true argument includes inactive children, which every child is here because the
            // root is inactive, so objects created by the filling get injected too.
            foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
                (container ?? Booted.Container).Inject(behaviour);
            return component;
        }

        // The project's scene loads replace every scene: the test location, if built, is kept, and
        // the splashscreen the start ends in is entered again after the test.
        private static void LoadingScenes(Action test)
        {
            // Each scene test starts from the splashscreen that the start ends in.
            Booted.RunFramesUntil(() => SceneManager.GetActiveScene().name == "Splashscreen");
            // Roots moved into DontDestroyOnLoad survive the single-mode scene loads the test
            // triggers.
            foreach (GameObject root in SceneManager.GetSceneByName("Location").GetRootGameObjects())
                Object.DontDestroyOnLoad(root);
            ICurrentProfileService current = Booted.Resolve<ICurrentProfileService>();
            // Creating or continuing a profile changes the current profile, so the value is kept
            // and put back in the finally block.
            string profile = current.Value;
            try
            {
                test();
            }
            finally
            {
                // The finally block also runs when an assertion fails, so the next test still
                // starts on the splashscreen.
                Booted.Resolve<GameStateMachine>().Enter<SplashscreenState>();
                Booted.RunFramesUntil(() => SceneManager.GetActiveScene().name == "Splashscreen", 10);
                // Stops a delay a state started and the test left running.
                Common.Delay.DestroyInstance();
                current.Value = profile;
                // Music, ambient sound and the cursor are restored here, so the state a scene left
                // does not carry into later tests.
                Booted.Resolve<global::Sound.MusicService>().Unmute();
                Booted.Resolve<global::Sound.AmbientService>().Unmute();
                Cursor.visible = true;
            }
        }

        [Fact]
        public void LoadReadsTheNewestSaveAndMigratesIt()
        {
            string profile = NewProfile();
            ProgressData progress = Read(profile);
            // Saves live in a folder named after the profile under the saves folder.
            string folder = Path.Combine(ReadWriteProgressService.SavesFolder, profile);
            Directory.CreateDirectory(folder);
            // The old version number makes the migration service treat this progress as an older
            // save.
            progress.Version = ProgressDataVersion.v0_9_9;
            progress.World.LastRespawnPointId = "FishermenVillage_229b30b0-8f29-4459-b233-6aeb3c9e1b9e";
            // The dates in the names read day-month-year: 01-02-24 is newer than 31-12-23,
            // although it sorts first as text, so the load must compare dates rather than names to
            // pick this file.
            File.WriteAllBytes(Path.Combine(folder, "progress_01-02-24--10-00-00.dat"), progress.OdinSerialize());
            progress.World.LastRespawnPointId = "older";
            // The same progress is written again with a different respawn id, so the loaded id
            // shows which file was read.
            File.WriteAllBytes(Path.Combine(folder, "progress_31-12-23--10-00-00.dat"), progress.OdinSerialize());

            ProgressData loaded = Read(profile);
            Booted.Resolve<IProgressMigrationService>().Migrate(loaded);

            Assert.Equal(profile, loaded.Profile);
            // The checked id is the migrated form of the newer file's id; the "older" file would
            // have kept "older".
            Assert.Equal("FishermenVillage_c272f999-4565-4009-971f-fc8b8368c318", loaded.World.LastRespawnPointId);
            // The migration also sets the position on the level.
            Assert.Equal(-62.4f, loaded.World.PositionOnLevel.Position.X);
        }

        [Fact]
        public void SaveWritesTheProgressAndKeepsTheTwoNewest()
        {
            string profile = NewProfile();
            IProgressService progressService = Booted.Resolve<IProgressService>();
            // The service's progress is replaced for the save and put back afterwards, so later
            // tests don't save into this profile.
            ProgressData previous = progressService.Progress;
            progressService.Progress = Read(profile);
            string folder = Path.Combine(ReadWriteProgressService.SavesFolder, profile);
            progressService.Progress.StatsData.DeathCount = 3;
            Directory.CreateDirectory(folder);
            // Two empty files with dates in 2020 and 2021 stand for earlier saves; with the new
            // save there are three, and the 2020 one is the oldest.
            File.WriteAllBytes(Path.Combine(folder, "progress_01-01-20--10-00-00.dat"), new byte[0]);
            File.WriteAllBytes(Path.Combine(folder, "progress_01-01-21--10-00-00.dat"), new byte[0]);

            Wait(Booted.Resolve<ISaveGameService>().Save());
            progressService.Progress = previous;
            // Removing old files may finish after the promise, so frames run until only two files
            // remain.
            RunFramesUntil(() => Directory.GetFiles(folder).Length == 2);

            Assert.False(File.Exists(Path.Combine(folder, "progress_01-01-20--10-00-00.dat")));
            Assert.Equal(2, Directory.GetFiles(folder).Length);
            // Reading picks the newest save, which is the one just written, not the empty 2021
            // file.
            Assert.Equal(3, Read(profile).StatsData.DeathCount);
        }

        [Fact]
        public void AProfileNamedWithADotIsListedAndLoadedUnderItsWholeName()
        {
            // The ".2" ending checks that the text after the dot is not cut off as a file
            // extension.
            string profile = NewProfile() + ".2";
            IReadWriteProgressService saves = Booted.Resolve<IReadWriteProgressService>();
            Wait(saves.Write(Read(profile)));
            System.Collections.Generic.IEnumerable<ProgressData> profiles = null;

            // GetProfiles resolves later, so frames run until the callback has assigned the list.
            saves.GetProfiles().Then(p => profiles = p);
            RunFramesUntil(() => profiles != null);

            Assert.Contains(profile, saves.Profiles);
            // The null-conditional lets null entries in the list pass without throwing.
            Assert.Contains(profiles, p => p?.Profile == profile);
        }

        [Fact]
        public void SoundSettingsReachTheMixerPersistAndResetToDefaults()
        {
            ISettings settings = Booted.Resolve<ISettings>();
            SoundVolumeService volumes = Booted.Resolve<SoundVolumeService>();

            settings.Sound.MasterVolume = 0.5f;
            settings.Apply();
            // The value is read back from the "masterVolume" mixer parameter and compared with a
            // precision of three decimals.
            volumes.GetVolume("masterVolume", out float mixed);

            Assert.Equal(0.5f, mixed, 3);
            // PlayerPrefs stores the setting under a key cased differently from the mixer
            // parameter.
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("MasterVolume"));

            // The reset reaches the mixer without a call to Apply, and the settings stay at their
            // defaults after the test.
            settings.ResetToDefaults();
            volumes.GetVolume("masterVolume", out mixed);

            Assert.Equal(0.7f, settings.Sound.MasterVolume);
            Assert.Equal(0.7f, mixed, 3);
        }

        [Fact]
        public void AmbientMutedWithNoTransitionTimeFallsSilent()
        {
            global::Sound.AmbientService ambient = Booted.Resolve<global::Sound.AmbientService>();
            // The transition time and the current mixer value are kept so they can be restored.
            float time = ambient.MutedTransitionTime, volume = ambient.MixerParameter.Get();
            // With zero transition time, muting needs no fade to reach silence.
            ambient.MutedTransitionTime = 0;
            ambient.MixerParameter.Set(0.5f);

            ambient.Mute();
            Booted.RunFrames(3);
            float muted = ambient.MixerParameter.Get();
            // Restoring before the assertion keeps ambient sound playing even if the assertion
            // fails.
            ambient.MutedTransitionTime = time;
            ambient.Unmute();
            ambient.MixerParameter.Set(volume);

            Assert.Equal(0, muted, 3);
        }

        [Fact]
        public void FirstLaunchLanguagePickStoresTheFlagAndAppliesTheLanguage()
        {
            ISettings settings = Booted.Resolve<ISettings>();
            // Deleting the flag makes the selection behave as on a first launch.
            PlayerPrefs.DeleteKey("StartLanguageSelected");
            var root = new GameObject("StartLanguageSelection");
            root.SetActive(false);
            var selection = root.AddComponent<StartLanguageSelection>();
            selection.MainButtons = new GameObject("MainButtons");
            var view = new GameObject("LanguageSelectionView");
            view.SetActive(false);
            selection.LanguageSelectionView = view.AddComponent<LanguageSelectionView>();
            selection.LanguageSelectionView.LanguagesRoot = new GameObject("Languages");
            selection.LanguageSelectionView.FontTerm = new LocalizedString { mTerm = "Fonts/LanguageFont" };
            var template = new GameObject("Language");
            template.SetActive(false);
            var item = template.AddComponent<LanguageSelectionItem>();
            item.Button = template.AddComponent<Button>();
            item.Name = template.AddComponent<TextMeshProUGUI>();
            // The template is active when assigned, while the view and root stay inactive until
            // the test enables them.
            template.SetActive(true);
            selection.LanguageSelectionView.LanguageSelectionItemTemplate = item;
            Booted.Container.Inject(selection);

            root.SetActive(true);
            Booted.RunFrames(1);
            // The third created item is clicked; the asserted language depends on the order in
            // which the items are built.
            selection.LanguageSelectionView.LanguagesRoot.GetComponentsInChildren<LanguageSelectionItem>()[2].Button.onClick.Invoke();
            // Update applies the selected language so that Current can be compared.
            settings.Language.Update();

            Assert.Equal("Fran\u00e7ais", settings.Language.Current);
            Assert.Equal(1, PlayerPrefs.GetInt("StartLanguageSelected"));
            Assert.True(selection.MainButtons.activeSelf);
            // English is set back and applied so later tests see the usual language.
            settings.Language.Current = "English";
            settings.Apply();
            Object.Destroy(root);
        }

        [Theory]
        [InlineData(ProgressDataVersion.v0_9_9, "FishermenVillage_dc629d05-ba0a-4698-aeeb-d0f4a0f9dd37")]
        [InlineData(ProgressDataVersion.v0_9_9e_19, "FishermenVillage_0f257b5d-a3bd-4974-b5fd-2773aeeaae37")]
        public void MigrationMovesOnlyOlderSavesOffRemovedCheckpoints(ProgressDataVersion version, string respawnPoint)
        {
            // The progress is built directly from a level name and the stamina config, with no
            // save file involved.
            var progress = new ProgressData("FishermenVillage", Booted.Resolve<HeroStaminaConfig>()) { Version = version };
            progress.World.LastRespawnPointId = "FishermenVillage_0f257b5d-a3bd-4974-b5fd-2773aeeaae37";

            Booted.Resolve<IProgressMigrationService>().Migrate(progress);

            // A v0_9_9 save on that checkpoint is moved to another one, while a v0_9_9e_19 save
            // keeps the id it had.
            Assert.Equal(respawnPoint, progress.World.LastRespawnPointId);
        }

        [Fact]
        public void DeletingTheSelectedProfileRemovesItsSavesAndSelectsAnother()
        {
            string deleted = NewProfile(), kept = NewProfile();
            ICurrentProfileService current = Booted.Resolve<ICurrentProfileService>();
            string previous = current.Value;
            foreach (string profile in new[] { deleted, kept })
                Wait(Booted.Resolve<IReadWriteProgressService>().Write(Read(profile)));
            var menu = new GameObject("SelectProfileMenu").AddComponent<SelectProfileMenu>();
            menu.gameObject.SetActive(false);
            menu.MainButtons = new GameObject("MainButtons");
            menu.BackButton = new GameObject("Back").AddComponent<Button>();
            menu.DeleteButton = new GameObject("Delete").AddComponent<Button>();
            menu.CreateProfileButton = new GameObject("Create").AddComponent<Button>();
            menu.CancelButton = new GameObject("Cancel").AddComponent<Button>();
            menu.ContinueButton = new GameObject("Continue").AddComponent<Button>();
            menu.Layout = new GameObject("Layout");
            menu.ActivateInDeletionState = new System.Collections.Generic.List<GameObject>();
            menu.DeactivateInDeletionState = new System.Collections.Generic.List<GameObject>();
            var template = new GameObject("Profile");
            template.SetActive(false);
            menu.ItemTemplate = template.AddComponent<ProfileItemView>();
            menu.ItemTemplate.ProfileName = template.AddComponent<TextMeshProUGUI>();
            menu.ItemTemplate.TotalPlayed = new GameObject("TotalPlayed").AddComponent<TextMeshProUGUI>();
            menu.ItemTemplate.Snapshot = template.AddComponent<Image>();
            menu.ItemTemplate.Button = template.AddComponent<Button>();
            menu.ItemTemplate.Animator = template.AddComponent<Animator>();
            Booted.Container.Inject(menu);

            // The menu opens with the profile to delete selected.
            menu.Activate(deleted, null);
            // The list fills in asynchronously, so frames run until the other profile's item
            // exists.
            RunFramesUntil(() => menu.Layout.GetComponentsInChildren<ProfileItemView>().Any(p => p.Profile == kept));
            menu.DeleteButton.onClick.Invoke();
            menu.DeleteButton.onClick.Invoke();

            // No frames run between the second click and these checks, so the deletion and the new
            // selection must happen within the click handlers.
            Assert.False(Directory.Exists(Path.Combine(ReadWriteProgressService.SavesFolder, deleted)));
            Assert.True(Booted.Resolve<IReadWriteProgressService>().HasProgress(kept));
            Assert.NotNull(current.Value);
            Assert.NotEqual(deleted, current.Value);
            // The previous profile is restored and the menu destroyed, so neither reaches later
            // tests.
            current.Value = previous;
            Object.Destroy(menu.gameObject);
        }

        [Fact]
        public void FulfilledAchievementReachesTheProviderAndTheStoresReportNoClient()
        {
            // The entity sits in the shared game context with a type and the fulfilled flag, so
            // the system's query finds it.
            GameEntity achievement = Contexts.sharedInstance.game.CreateEntity();
            achievement.AddAchievementType(AchievementTypeId.GoldOrSoul_Gold);
            achievement.isAchievementFulfilled = true;
            var errors = new StringWriter();
            TextWriter stderr = Console.Error;
            // The providers report on standard error, which is captured in a StringWriter and
            // restored in the finally block.
            Console.SetError(errors);
            try
            {
                new ShowFulfilledAchievementSystem(Contexts.sharedInstance.game, Repo.Achievements, null,
                    Booted.Resolve<ISoundService>(), Booted.Resolve<AchievementsProvider>()).Execute();
            }
            finally
            {
                Console.SetError(stderr);
                // Destroying the entity keeps the fulfilled achievement out of other systems in
                // later tests.
                achievement.Destroy();
            }

            // Both store providers must have been reached, each reporting that it has no client in
            // the test run.
            Assert.Contains("[Steamworks.NET] SteamProvider no initialized.", errors.ToString());
            Assert.Contains("[GOGGalaxy] GogGalaxyProvider no initialized.", errors.ToString());
        }

        [Fact]
        public void ConsoleFunctionsRunOnTheLocation()
        {
            var console = new GameObject("Console").AddComponent<InGameConsoleManager>();
            // Injection from the location container makes the console act on that location's
            // player.
            Location.Container.Inject(console);
            int gold = Location.Player.Inventory.Gold;
            bool invulnerable = Location.Player.State.IsInvulnerable;

            console.addGold(5);
            console.godToggle();

            Assert.Equal(gold + 5, Location.Player.Inventory.Gold);
            // godToggle flips invulnerability, so any change from the stored value is accepted.
            Assert.NotEqual(invulnerable, Location.Player.State.IsInvulnerable);
            // The second toggle and the gold assignment put the player back as it was.
            console.godToggle();
            Location.Player.Inventory.Gold = gold;
            Object.Destroy(console.gameObject);
        }

        [Fact]
        public void SplashscreenClipIsSkippedWithSpaceForTheNext()
        {
            var root = new GameObject("Splashscreen");
            root.SetActive(false);
            var splash = root.AddComponent<SplashscreenPlayer>();
            splash.VideoPlayer = root.AddComponent<VideoPlayer>();
            // Clips of length 1000 can't end during the frames run here, so only the space skip
            // can move to the next clip.
            VideoClip first = new VideoClip { length = 1000 }, last = new VideoClip { length = 1000 };
            splash.VideoClips = new System.Collections.Generic.List<VideoClip> { first, last };
            Booted.Container.Inject(splash);

            root.SetActive(true);
            Booted.RunFrames(2);
            Assert.Equal(first, splash.VideoPlayer.clip);
            // Space is held until the last clip plays, with at most 100 frames.
            Input.SetKey(KeyCode.Space, true);
            Booted.RunFramesUntil(() => splash.VideoPlayer.clip == last && splash.VideoPlayer.isPlaying, 100);
            Input.SetKey(KeyCode.Space, false);

            Assert.Equal(last, splash.VideoPlayer.clip);
            Assert.True(splash.VideoPlayer.isPlaying);
            Object.Destroy(root);
            Booted.Resolve<global::Sound.MusicService>().Unmute();
            Booted.Resolve<global::Sound.AmbientService>().Unmute();
            Cursor.visible = true;
        }

        [Fact]
        public void SplashscreenEndsInTheMainMenu() => LoadingScenes(() =>
        {
            // A single 0.1-long clip ends quickly; the video player and other empty fields come
            // from Make.
            SplashscreenPlayer splash = Make<SplashscreenPlayer>(s => s.VideoClips = new System.Collections.Generic.List<VideoClip> { new VideoClip { length = 0.1 } });

            splash.gameObject.SetActive(true);
            Booted.RunFramesUntil(() => SceneManager.GetActiveScene().name == "Main Menu", 100);

            Assert.Equal(typeof(MainMenuState), Booted.Resolve<GameStateMachine>().ActiveStateType);
            // The last loaded scene must be the main menu, not only the active one.
            Assert.Equal("Main Menu", Booted.LoadedScenes.Last());
        });

        [Fact]
        public void NewGameNamesTheProfileAppliesTheDifficultyAndPlaysTheIntro() => LoadingScenes(() =>
        {
            ISettings settings = Booted.Resolve<ISettings>();
            // The name is "New" plus the first eight hex digits of a new GUID.
            string profile = "New" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DifficultyMainMenu difficulty = null;
            // The difficulty menu is made inside the create menu's setter and linked to it both
            // ways, and the alert gets a text component.
            CreateProfileMenu create = Make<CreateProfileMenu>(c => (c.DifficultyMainMenu, c.Alert) =
                (difficulty = Make<DifficultyMainMenu>(d => d.CreateProfileMenu = c), c.gameObject.AddComponent<TextMeshProUGUI>()));

            create.gameObject.SetActive(true);
            create.Name.text = profile;
            create.OkButton.onClick.Invoke();
            // The difficulty is set before the apply click, so the click stores it.
            settings.Gameplay.DifficultyModeSettings.Value = (int)GameplayDifficulty.Hard;
            difficulty.ApplyButton.onClick.Invoke();
            Booted.RunFramesUntil(() => SceneManager.GetActiveScene().name == "Intro", 10);

            Assert.Equal(profile, Booted.Resolve<ICurrentProfileService>().Value);
            // The chosen difficulty is stored in PlayerPrefs under the timed key.
            Assert.Equal((int)GameplayDifficulty.Hard, PlayerPrefs.GetInt("DifficultyModeTimed"));
            Assert.Equal(typeof(IntroState), Booted.Resolve<GameStateMachine>().ActiveStateType);
            Assert.Equal("Intro", Booted.LoadedScenes.Last());
            // The difficulty is reset and applied so later tests use the default.
            settings.Gameplay.DifficultyModeSettings.SetToDefault();
            settings.Apply();
        });

        [Fact]
        public void ProfileMenuReopenedAfterAnInvalidNameLetsTheSuggestedNameThrough()
        {
            CreateProfileMenu create = Make<CreateProfileMenu>(c => c.Alert = c.gameObject.AddComponent<TextMeshProUGUI>());

            create.gameObject.SetActive(true);
            // The space in the name makes it invalid, so the OK button is disabled.
            create.Name.text = "two words";
            Assert.False(create.OkButton.interactable);
            create.BackButton.onClick.Invoke();
            create.gameObject.SetActive(true);

            // After Back and reopening, the button is enabled and the alert hidden again.
            Assert.True(create.OkButton.interactable);
            Assert.False(create.Alert.enabled);
            Object.Destroy(create.gameObject);
        }

        [Fact]
        public void ContinueLoadsTheProfileSelectedInTheMenu() => LoadingScenes(() =>
        {
            // The first profile is a bare GUID without the "test-" prefix.
            string first = Guid.NewGuid().ToString("N"), second = NewProfile();
            foreach (string profile in new[] { first, second })
                Wait(Booted.Resolve<IReadWriteProgressService>().Write(Read(profile)));
            // The second profile starts as current, so switching to the first shows that the
            // menu's selection is what gets loaded.
            Booted.Resolve<ICurrentProfileService>().Value = second;
            MainMenuView menu = Make<MainMenuView>();

            menu.gameObject.SetActive(true);
            // The label is filled asynchronously, so frames run until it has text.
            RunFramesUntil(() => !string.IsNullOrEmpty(menu.CurrentProfile.ProfileName.text));
            menu.CurrentProfile.SelectProfile.onClick.Invoke();
            RunFramesUntil(() => menu.SelectProfile.Layout.GetComponentsInChildren<ProfileItemView>().Any(p => p.Profile == first));
            // Single throws if the list holds the profile twice.
            menu.SelectProfile.Layout.GetComponentsInChildren<ProfileItemView>().Single(p => p.Profile == first).Button.onClick.Invoke();
            menu.SelectProfile.BackButton.onClick.Invoke();
            // Matching the first seven characters with Contains lets the label show the name
            // inside other text or shortened.
            RunFramesUntil(() => menu.CurrentProfile.ProfileName.text.Contains(first.Substring(0, 7)));
            menu.ContinueButton.onClick.Invoke();

            Assert.Equal(first, Booted.Resolve<ICurrentProfileService>().Value);
            // Only the state is checked; the test does not wait for a scene to load.
            Assert.Equal(typeof(LoadProgressState), Booted.Resolve<GameStateMachine>().ActiveStateType);
        });
    }
}
