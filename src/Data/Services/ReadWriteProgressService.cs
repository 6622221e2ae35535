/*
 * Reads, writes, backs up and deletes save files for player profiles, each profile being a
 * subfolder of the saves folder under the persistent data path. Saves are named with a UTC
 * timestamp, and the newest one by its parsed name is the one that gets loaded. After each write,
 * only the two newest files in that folder are kept. Reads and writes run asynchronously and
 * report through RSG promises. A profile with no saves gets fresh progress built from the
 * start-game config in Resources, and backups live in a backup subfolder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Data;
using CodeBase.Data.Services;
using CodeBase.Gameplay.Wiki;
using CodeBase.StaticData.Data;
using Common.Serialization;
using Gameplay.GridItemContainers;
using Gameplay.Managers.Loot;
using Infrastructure.StartGame;
using RSG;
using StaticData.Data;
using UnityEngine;
using Zenject;
using Item = Assets.CodeBase.Gameplay.Mechanics.Items.Item;

namespace Data.Services
{
  public class ReadWriteProgressService : IReadWriteProgressService, IInitializable
  {
    /// <summary>
    /// Stamped onto the progress object just before Write or DoBackup writes it.
    /// </summary>
    public const ProgressDataVersion ActiveVersion = ProgressDataVersion.v1_0_2;
    public const string DefaultProfile = "__default";
    /// <summary>
    /// Must match the timestamp in FileNameTimestamped and in screenshot names, or ExtractTime
    /// cannot parse the dates and those files are ignored.
    /// </summary>
    private const string DateFormat = "dd-MM-yy--HH-mm-ss";
    /// <summary>
    /// DeleteOutdatedBackups keeps this many of the newest files per folder and deletes the rest.
    /// </summary>
    private const int SavesToKeep = 2;
    private const string StartGameConfigPath = "Common/Bootstrap/startGameConfig";
    private const string Backup = "backup";
    /// <summary>
    /// Matches names like progress_&lt;timestamp&gt;.dat or screenshot_&lt;timestamp&gt;.png and
    /// captures the text between prefix and extension as Date.
    /// </summary>
    private static readonly Regex SaveDateRegex = new Regex(@"\b(?:progress_|screenshot_)(?<Date>[^,]+)\.(?:dat|png)\b");
    private StartGameConfig _startConfig;
    private readonly IItemStatsGenerator _itemStatsGenerator;
    private readonly PrimaryStatsConfig _statsConfig;
    private readonly HeroStaminaConfig _heroStaminaConfig;
    private readonly ICurrentProfileService _currentProfileService;

    public static string SavesFolder => Path.Combine(Application.persistentDataPath, "saves");
    /// <summary>
    /// The timestamp has one-second resolution, so two saves to one folder within the same second
    /// share a name.
    /// </summary>
    private static string FileNameTimestamped => $"progress_{DateTime.UtcNow:dd-MM-yy--HH-mm-ss}.dat";
    /// <summary>
    /// Loaded lazily on first use if Initialize or LoadStartConfig has not already set it.
    /// </summary>
    private StartGameConfig StartConfig => _startConfig ?? (_startConfig = Resources.Load<StartGameConfig>(StartGameConfigPath));

    public ReadWriteProgressService(
      IItemStatsGenerator itemStatsGenerator,
      PrimaryStatsConfig statsConfig,
      HeroStaminaConfig heroStaminaConfig,
      ICurrentProfileService currentProfileService)
    {
      _itemStatsGenerator = itemStatsGenerator;
      _statsConfig = statsConfig;
      _heroStaminaConfig = heroStaminaConfig;
      _currentProfileService = currentProfileService;
    }

    /// <summary>
    /// Zenject calls this at startup to load the default start config; LoadStartConfig can replace
    /// it later.
    /// </summary>
    public void Initialize() => ResetStartConfig();

    /// <summary>
    /// Profile names are the saves folder's subfolder names, including folders that hold no saves.
    /// </summary>
    public IEnumerable<string> Profiles =>
      !Directory.Exists(SavesFolder)
        ? Enumerable.Empty<string>()
        : Directory.GetDirectories(SavesFolder).Select(Path.GetFileName);

    /// <summary>
    /// Reads the newest save of each profile folder that has a .dat file, and resolves with all
    /// results once every read finishes.
    /// </summary>
    public IPromise<IEnumerable<ProgressData>> GetProfiles()
    {
      if (!Directory.Exists(SavesFolder))
        return Promise<IEnumerable<ProgressData>>.Resolved(Enumerable.Empty<ProgressData>());

      var promises = new List<IPromise<ProgressData>>();

      foreach (var profileDirectory in GetNonEmptyDirectories())
      {
        var promise = new Promise<ProgressData>();
        // A folder whose .dat files have no parseable timestamp name gives no latest save and is
        // skipped.
        var latest = GetAllSaves(profileDirectory).FindMax(x => x.Date);
        if (latest != null)
        {
          if (!latest.Path.IsNullOrEmpty())
          {
            // The folder name is passed on as the profile name, and ReadAsync stores it on the
            // loaded progress.
            ReadAsync(latest.Path, Path.GetFileName(profileDirectory), promise);
            promises.Add(promise);
          }
        }
      }

      // A failed deserialization resolves its promise with null, so the combined result can
      // contain null entries.
      return Promise<ProgressData>.All(promises.ToArray());

      string[] GetNonEmptyDirectories() =>
        Directory
          .GetDirectories(SavesFolder)
          .Where(HasSaveFile)
          .ToArray();
    }

    public bool HasAnyProgress()
    {
      return Profiles.Any()
             && Directory
               .GetDirectories(SavesFolder)
               .Select(HasSaveFile)
               .Any(x => x);
    }

    /// <summary>
    /// Any .dat file counts here, even one whose name GetAllSaves would not recognise as a save.
    /// </summary>
    private static bool HasSaveFile(string x) => Directory.GetFiles(x, "*.dat").Length > 0;

    /// <summary>
    /// Without a current profile, falls back to the first profile folder, or to null when there are
    /// none.
    /// </summary>
    public string LastUsedProfile() => _currentProfileService.Value ?? Profiles.FirstOrDefault();
    /// <summary>
    /// Counts only files whose names parse as timestamped saves.
    /// </summary>
    public bool HasProgress(string profile) => GetAllSaves(Path.Combine(SavesFolder, profile)).Count > 0;

    public void LoadStartConfig(string path) => _startConfig = Resources.Load<StartGameConfig>(path);

    /// <summary>
    /// Loads the profile's newest timestamped save, or builds new progress synchronously when there
    /// is none. A failed deserialization resolves with null.
    /// </summary>
    public IPromise<ProgressData> ReadOrInitialize(string profile)
    {
      string directory = Path.Combine(SavesFolder, profile);
      List<PathAndDate> pathAndDates = GetAllSaves(directory);
      PathAndDate LatestSave() => pathAndDates.FindMax(x => x.Date);

      var progressPromise = new Promise<ProgressData>();

      if (pathAndDates.Count > 0)
      {
        PathAndDate latest = LatestSave();
        ReadAsync(latest.Path, profile, progressPromise);
      }
      else
      {
        progressPromise.Resolve(InitializeProgress(profile));
      }

      return progressPromise;
    }

    public IPromise Write(ProgressData progress)
    {
      var promise = new Promise();

      // With a null profile this logs an error and returns a promise that is never resolved, so
      // callbacks chained on it never run.
      if (progress.Profile == null)
      {
        Debug.LogError("Couldn't save progress: profile name is `null`");
        return promise;
      }

      Debug.Log("Save progress");
      progress.Version = ActiveVersion;

      // The promise resolves once the file is written; trimming of old files happens after that.
      WriteAsync(progress, Path.Combine(SavesFolder, progress.Profile), promise);

      return promise;
    }

    public bool HasBackup(string profile) =>
      Directory.Exists(Path.Combine(SavesFolder, profile, Backup))
      && GetAllSaves(Path.Combine(SavesFolder, profile, Backup)).Any();

    public IPromise DoBackup(ProgressData progress)
    {
      var promise = new Promise();

      if (progress.Profile == null)
      {
        Debug.LogError("Couldn't save progress: profile name is `null`");
        return promise;
      }

      progress.Version = ActiveVersion;

      // Same path as Write, but into the profile's backup subfolder, where the cleanup likewise
      // keeps only the two newest files.
      WriteAsync(progress, Path.Combine(SavesFolder, progress.Profile, Backup), promise);

      return promise;
    }

    public void Restore(string profile) => RestoreBackup(profile);

    /// <summary>
    /// Copies the newest backup into the profile folder under a fresh timestamp, which makes it the
    /// save ReadOrInitialize loads next. Older saves are then trimmed on a background task.
    /// </summary>
    public static void RestoreBackup(string profile)
    {
      string directory = Path.Combine(SavesFolder, profile);
      string backupPath = Path.Combine(SavesFolder, profile, Backup);
      List<PathAndDate> pathAndDates = GetAllSaves(backupPath);

      if (pathAndDates.Count > 0)
      {
        PathAndDate latest = pathAndDates.FindMax(x => x.Date);
        string copyTo = Path.Combine(directory, FileNameTimestamped);
        File.Copy(latest.Path, copyTo, true);
      }

      Task.Run(() => DeleteOutdatedBackups(directory));
    }

    /// <summary>
    /// Removes the profile folder along with its saves, backups and screenshots.
    /// </summary>
    public void Delete(string profile)
    {
      string removeFrom = Path.Combine(SavesFolder, profile);
      if (Directory.Exists(removeFrom)) Directory.Delete(removeFrom, true);
    }

    void IReadWriteProgressService.DeleteAll() => DeleteAll();

    public void ResetStartConfig() => _startConfig = Resources.Load<StartGameConfig>(StartGameConfigPath);

    /// <summary>
    /// Builds progress for a new profile from the start config. It sets the profile name, runs Init
    /// and Cache and initialises Player, then adds inventory items, equips items and registers
    /// known wiki entries, in that order.
    /// </summary>
    private ProgressData InitializeProgress(string name)
    {
      string startScene = StartConfig.StartScene;

      var progress = new ProgressData(startScene, _heroStaminaConfig);

      void AddInitialItems()
      {
        var heroInventory = new ContainerModel(progress.InventoryData.ContainerData);

        foreach (ItemPrototypeId initialItemPrototypeId in StartConfig.InitialItems)
        {
          Item item = _itemStatsGenerator.GenerateByPrototypeId(initialItemPrototypeId);
          // The result of TryAddItem is ignored, so an item that cannot be added is not reported.
          heroInventory.TryAddItem(item, out _);
        }
      }

      void EquipInitialItems()
      {
        foreach (ItemPrototypeId equippedItem in StartConfig.EquippedItems)
          FindSlotAndEquip(progress, equippedItem);
      }

      void AddInitialWikiEntries()
      {
        foreach (var wikiId in StartConfig.KnownWikiEntries)
        {
          var wiki = Repo.Wiki.GetById(wikiId);
          // An unknown wiki id in the config throws, so the new profile is never built.
          if (wiki == null)
            throw new ArgumentException($"Wrong WikiId {wikiId}");

          progress.WikiData.KnownEntries.Add(new WikiEntry(wiki, false));
        }
      }

      void FindSlotAndEquip(ProgressData progressData, ItemPrototypeId itemPrototypeId)
      {
        Item item = _itemStatsGenerator.GenerateByPrototypeId(itemPrototypeId);

        if (TryEquipPotion(item, progressData))
          return;

        // Non-potions go into the first free gear slot of their item type; First throws if no such
        // slot exists.
        progressData.GearData.Slots.First(s => s.SlotType == item.ItemType && s.IsFree).Item = item;
      }

      progress.Profile = name;
      progress.Init(_statsConfig);
      progress.Cache();

      Player.Init(progress);
      AddInitialItems();
      EquipInitialItems();
      AddInitialWikiEntries();

      return progress;
    }

    /// <summary>
    /// Scans quick slots from index 0 and either fills the first empty slot or stacks onto a slot
    /// holding the same potion prototype, whichever comes first. For example, slots [null, potion
    /// A] plus a new potion A fills slot 0. Returns false for non-potions or when every slot holds
    /// other items.
    /// </summary>
    private static bool TryEquipPotion(Item item, ProgressData progressData)
    {
      if (item is Potion newPotion)
      {
        Item[] itemSlots = progressData.InventoryData.ItemQuickSlots;
        for (var i = 0; i < itemSlots.Length; i++)
        {
          if (itemSlots[i] == null)
          {
            itemSlots[i] = newPotion;
            return true;
          }

          if (itemSlots[i].PrototypeId == newPotion.PrototypeId)
          {
            ((Potion) itemSlots[i]).Add(newPotion);
            return true;
          }
        }
      }

      return false;
    }

    private async void ReadAsync(
      string savePath,
      string profile,
      Promise<ProgressData> promise)
    {
      byte[] buffer;
      using (FileStream file = File.OpenRead(savePath))
      {
        buffer = new byte[file.Length];
        await file.ReadAsync(buffer, 0, buffer.Length);
      }

      // Only errors during deserialization are caught, and they resolve the promise with null.
      try
      {
        ProgressData stack = OdinSerializer.OdinDeserialize<ProgressData>(buffer);
        stack.Cache();
        // Each load counts as a new session.
        stack.SessionNumber++;
        // The profile name comes from the folder name, not from the stored data.
        stack.Profile = profile;
        promise.Resolve(stack);
      }
      catch (Exception e)
      {
        Debug.LogError($"Path - [{savePath}] Can't deserialize progressData: {e}");
        promise.Resolve(null);
      }
    }

    /// <summary>
    /// Serializes the data and writes it to a new timestamped file, creating the folder if needed.
    /// It then resolves the promise and trims old files in the save folder and in the screenshot
    /// folder.
    /// </summary>
    private static async void WriteAsync(
      ProgressData progressData,
      string savesPath,
      Promise promise)
    {
      #region Save progressData

      async Task SaveProgress()
      {
        byte[] buffer = OdinSerializer.OdinSerialize(progressData);
        string fullPath = Path.Combine(savesPath, FileNameTimestamped);

        var fileInfo = new FileInfo(fullPath);
        fileInfo.Directory?.Create();

        using (FileStream file = File.Create(fullPath)) await file.WriteAsync(buffer, 0, buffer.Length);
      }

      #endregion

      await SaveProgress();

      // Callers continue as soon as the file is written, and the cleanup below runs afterwards.
      promise.Resolve();

      await Task.Run(() => DeleteOutdatedBackups(savesPath));
      // Screenshots use the same timestamp naming, so the keep-two rule applies to them as well. A
      // null ScreenPath gives a null directory, which GetAllSaves treats as missing.
      await Task.Run(() => DeleteOutdatedBackups(Path.GetDirectoryName(progressData.ProfileData.ScreenPath)));
    }

    /// <summary>
    /// Sorts recognised saves newest first and deletes everything after the first SavesToKeep. With
    /// four files, for example, the two oldest are deleted.
    /// </summary>
    private static void DeleteOutdatedBackups(string directory)
    {
      foreach (string path in GetAllSaves(directory)
        .OrderByDescending(pd => pd.Date)
        .Skip(SavesToKeep)
        .Select(pd => pd.Path))
        File.Delete(path);
    }

    /// <summary>
    /// Deletes the whole saves folder, then any progress.dat or timestamped progress or screenshot
    /// file sitting directly in the persistent data path.
    /// </summary>
    public static void DeleteAll()
    {
      if (Directory.Exists(SavesFolder))
        Directory.Delete(SavesFolder, true);

      foreach (string file in Directory.GetFiles(Application.persistentDataPath))
      {
        if (Path.GetFileName(file) == "progress.dat")
        {
          File.Delete(file);
          continue;
        }

        PathAndDate pathAndDate = ExtractTime(file);
        if (pathAndDate != null)
          File.Delete(pathAndDate.Path);
      }
    }

    /// <summary>
    /// Returns an empty list for a missing folder. Only files whose names match and parse are
    /// included, so cleanup leaves other files alone.
    /// </summary>
    private static List<PathAndDate> GetAllSaves(string directory)
    {
      if (!Directory.Exists(directory))
        return new List<PathAndDate>();

      return Directory.GetFiles(directory)
        .Select(ExtractTime)
        .Where(pd => pd != null)
        .ToList();
    }

    private static PathAndDate ExtractTime(string path)
    {
      string fileName = Path.GetFileName(path);
      Match match = SaveDateRegex.Match(fileName);

      if (match.Groups.Count == 0)
        return null;

      // A name that does not match, or whose date text does not parse exactly in DateFormat,
      // returns null, and callers drop it. AssumeUniversal reads the text as UTC, which is how it
      // was written.
      if (false == DateTime.TryParseExact(
        match.Groups["Date"].Value,
        DateFormat,
        CultureInfo.InvariantCulture,
        DateTimeStyles.AssumeUniversal,
        out DateTime date))
        return null;

      return new PathAndDate(path, date);
    }

    /// <summary>
    /// Pairs a save file's path with the time parsed from its name.
    /// </summary>
    private class PathAndDate
    {
      public readonly string Path;
      public readonly DateTime Date;

      public PathAndDate(string path, DateTime date)
      {
        Path = path;
        Date = date;
      }
    }
  }
}
