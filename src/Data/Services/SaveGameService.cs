/*
 * Saves the current game: it gathers live state into the shared progress object and passes it to
 * the read/write service. Save writes the in-memory progress as it is. SaveAtCurrentPosition first
 * records the hero's scene and position and captures a screenshot whose path goes into the
 * progress, and DoBackupAtCurrentPosition does the same into the backup folder. ReSave instead
 * reloads the profile's newest save from disk and copies only achievements and death count from
 * memory into it before writing.
 */
using System;
using System.IO;
using Data.Services;
using Assets.CodeBase.Data;
using Assets.CodeBase.Data.World;
using CodeBase.Data.Services;
using CodeBase.View.Controllers.Hero;
using Infrastructure.EntitySerialization;
using Infrastructure.Injection;
using RSG;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Data.Services
{
  public class SaveGameService : ISaveGameService
  {
    private readonly IProgressService _progressService;
    private readonly IReadWriteProgressService _readWriteProgressService;
    private readonly IEntitySerializationService _entitySerializationService;
    private readonly LazyResolve<HeroController> _heroController;
    private readonly ICurrentProfileService _currentProfile;

    public SaveGameService(
      IProgressService progressService,
      IReadWriteProgressService readWriteProgressService,
      IEntitySerializationService entitySerializationService,
      ICurrentProfileService currentProfile,
      LazyResolve<HeroController> heroController
    )
    {
      _progressService = progressService;
      _readWriteProgressService = readWriteProgressService;
      _entitySerializationService = entitySerializationService;
      _heroController = heroController;
      _currentProfile = currentProfile;
    }

    public IPromise ReSave()
    {
      // Refreshes the in-memory progress; only its achievements and death count are carried into
      // the reloaded save.
      _progressService.CollectProgress();

      return _readWriteProgressService
        .ReadOrInitialize(_currentProfile.Value)
        .Then(progress =>
        {
          progress.AchievementsData = _progressService.Progress.AchievementsData;
          return progress;
        })
        .Then(progress =>
        {
          progress.StatsData.DeathCount = _progressService.Progress.StatsData.DeathCount;
          return progress;
        })
        .Then(x => _readWriteProgressService.Write(x));
    }

    public IPromise Save()
    {
      _progressService.CollectProgress();
      _entitySerializationService.UpdateProgress(_progressService.Progress);

      return _readWriteProgressService.Write(_progressService.Progress);
    }

    public IPromise SaveAtCurrentPosition()
    {
      UpdateCurrentPosition();
      MakeScreenshot();
      CollectProgress();

      return _readWriteProgressService.Write(_progressService.Progress);
    }

    public IPromise DoBackupAtCurrentPosition()
    {
      UpdateCurrentPosition();
      MakeScreenshot();
      CollectProgress();

      return _readWriteProgressService.DoBackup(_progressService.Progress);
    }

    private void MakeScreenshot()
    {
      // Places the screenshot in saves/<profile>/screenshots with the same timestamp naming as
      // saves, so the writer's cleanup keeps only the two newest screenshots.
      string path = Path.Combine(_progressService.Progress.Profile, "screenshots", $"screenshot_{DateTime.UtcNow:dd-MM-yy--HH-mm-ss}.png");
      _progressService.Progress.ProfileData.ScreenPath = Path.Combine(ReadWriteProgressService.SavesFolder, path);

      var fileInfo = new FileInfo(_progressService.Progress.ProfileData.ScreenPath);
      fileInfo.Directory?.Create();

      // Unity captures at the end of the frame, so the image file can appear after this method
      // returns.
      ScreenCapture.CaptureScreenshot(_progressService.Progress.ProfileData.ScreenPath, 0);
    }

    private void CollectProgress()
    {
      _progressService.CollectProgress();
      _entitySerializationService.UpdateProgress(_progressService.Progress);
    }

    private void UpdateCurrentPosition()
    {
      PositionOnLevel position = _progressService.Progress.World.PositionOnLevel;
      // Level is the active scene's name, and Position is the hero's world position converted to
      // serializable data.
      position.Level = SceneManager.GetActiveScene().name;
      position.Position = _heroController.Value.WorldPosition.AsVectorData();
    }
  }
}
