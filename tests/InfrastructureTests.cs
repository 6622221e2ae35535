using System;
using System.IO;
using System.Threading;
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
using RSG;
using StaticData.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class InfrastructureTests
    {
        private static string NewProfile() => "test-" + Guid.NewGuid().ToString("N");

        // File reads and writes finish on the thread pool, in real time, not in frames.
        private static void RunFramesUntil(Func<bool> condition) =>
            Booted.RunFramesUntil(() => { Thread.Sleep(1); return condition(); }, 2000);

        private static ProgressData Read(string profile)
        {
            ProgressData progress = null;
            bool done = false;
            Booted.Resolve<IReadWriteProgressService>().ReadOrInitialize(profile).Then(p => { progress = p; done = true; });
            RunFramesUntil(() => done);
            Assert.True(done);
            return progress;
        }

        private static void Wait(IPromise promise)
        {
            bool done = false;
            promise.Then(() => done = true);
            RunFramesUntil(() => done);
            Assert.True(done);
        }

        [Fact]
        public void LoadReadsTheNewestSaveAndMigratesIt()
        {
            string profile = NewProfile();
            ProgressData progress = Read(profile);
            string folder = Path.Combine(ReadWriteProgressService.SavesFolder, profile);
            Directory.CreateDirectory(folder);
            progress.Version = ProgressDataVersion.v0_9_9;
            progress.World.LastRespawnPointId = "FishermenVillage_229b30b0-8f29-4459-b233-6aeb3c9e1b9e";
            File.WriteAllBytes(Path.Combine(folder, "progress_01-02-24--10-00-00.dat"), progress.OdinSerialize());
            progress.World.LastRespawnPointId = "older";
            File.WriteAllBytes(Path.Combine(folder, "progress_31-12-23--10-00-00.dat"), progress.OdinSerialize());

            ProgressData loaded = Read(profile);
            Booted.Resolve<IProgressMigrationService>().Migrate(loaded);

            Assert.Equal(profile, loaded.Profile);
            Assert.Equal("FishermenVillage_c272f999-4565-4009-971f-fc8b8368c318", loaded.World.LastRespawnPointId);
            Assert.Equal(-62.4f, loaded.World.PositionOnLevel.Position.X);
        }

        [Fact]
        public void SaveWritesTheProgressAndKeepsTheTwoNewest()
        {
            string profile = NewProfile();
            IProgressService progressService = Booted.Resolve<IProgressService>();
            ProgressData previous = progressService.Progress;
            progressService.Progress = Read(profile);
            string folder = Path.Combine(ReadWriteProgressService.SavesFolder, profile);
            progressService.Progress.StatsData.DeathCount = 3;
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "progress_01-01-20--10-00-00.dat"), new byte[0]);
            File.WriteAllBytes(Path.Combine(folder, "progress_01-01-21--10-00-00.dat"), new byte[0]);

            Wait(Booted.Resolve<ISaveGameService>().Save());
            progressService.Progress = previous;
            RunFramesUntil(() => Directory.GetFiles(folder).Length == 2);

            Assert.False(File.Exists(Path.Combine(folder, "progress_01-01-20--10-00-00.dat")));
            Assert.Equal(2, Directory.GetFiles(folder).Length);
            Assert.Equal(3, Read(profile).StatsData.DeathCount);
        }

        [Fact]
        public void SoundSettingsReachTheMixerPersistAndResetToDefaults()
        {
            ISettings settings = Booted.Resolve<ISettings>();
            SoundVolumeService volumes = Booted.Resolve<SoundVolumeService>();

            settings.Sound.MasterVolume = 0.5f;
            settings.Apply();
            volumes.GetVolume("masterVolume", out float mixed);

            Assert.Equal(0.5f, mixed, 3);
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("MasterVolume"));

            settings.ResetToDefaults();
            volumes.GetVolume("masterVolume", out mixed);

            Assert.Equal(0.7f, settings.Sound.MasterVolume);
            Assert.Equal(0.7f, mixed, 3);
        }

        [Fact]
        public void FirstLaunchLanguagePickStoresTheFlagAndAppliesTheLanguage()
        {
            ISettings settings = Booted.Resolve<ISettings>();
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
            template.SetActive(true);
            selection.LanguageSelectionView.LanguageSelectionItemTemplate = item;
            Booted.Container.Inject(selection);

            root.SetActive(true);
            Booted.RunFrames(1);
            selection.LanguageSelectionView.LanguagesRoot.GetComponentsInChildren<LanguageSelectionItem>()[2].Button.onClick.Invoke();
            settings.Language.Update();

            Assert.Equal("Fran\u00e7ais", settings.Language.Current);
            Assert.Equal(1, PlayerPrefs.GetInt("StartLanguageSelected"));
            Assert.True(selection.MainButtons.activeSelf);
            settings.Language.Current = "English";
            settings.Apply();
            Object.Destroy(root);
        }

        [Theory]
        [InlineData(ProgressDataVersion.v0_9_9, "FishermenVillage_dc629d05-ba0a-4698-aeeb-d0f4a0f9dd37")]
        [InlineData(ProgressDataVersion.v0_9_9e_19, "FishermenVillage_0f257b5d-a3bd-4974-b5fd-2773aeeaae37")]
        public void MigrationMovesOnlyOlderSavesOffRemovedCheckpoints(ProgressDataVersion version, string respawnPoint)
        {
            var progress = new ProgressData("FishermenVillage", Booted.Resolve<HeroStaminaConfig>()) { Version = version };
            progress.World.LastRespawnPointId = "FishermenVillage_0f257b5d-a3bd-4974-b5fd-2773aeeaae37";

            Booted.Resolve<IProgressMigrationService>().Migrate(progress);

            Assert.Equal(respawnPoint, progress.World.LastRespawnPointId);
        }
    }
}
