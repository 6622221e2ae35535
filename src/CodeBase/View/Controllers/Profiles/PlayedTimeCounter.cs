/*
 * Keeps the profile's total play time. It registers with the progress service in Initialize and
 * unregisters in Dispose, so it is loaded and saved along with the rest of the progress.
 */
using System;
using Data.Services;
using Infrastructure.Progress;
using Zenject;

namespace CodeBase.View.Controllers.Profiles
{
  public class PlayedTimeCounter : ISavedProgress, IInitializable, IDisposable
  {
    private readonly IProgressService _progressService;
    private double _secondsPlayed;
    private DateTime _lastSyncTime;

    public PlayedTimeCounter(IProgressService progressService)
    {
      _progressService = progressService;
    }

    public void LoadProgress(Assets.CodeBase.Data.ProgressData progress)
    {
      _secondsPlayed = progress.ProfileData.SecondPlayed;
    }

    public void UpdateProgress(Assets.CodeBase.Data.ProgressData progress)
    {
      // _lastSyncTime is never reset, so every save writes the loaded base plus the full time
      // since Initialize. For example, 100 stored seconds with 30 seconds elapsed writes 130.
      progress.ProfileData.SecondPlayed = _secondsPlayed + (DateTime.Now - _lastSyncTime).TotalSeconds;
    }

    public void Initialize()
    {
      _progressService.Register(this);
      _lastSyncTime = DateTime.Now;
    }

    public void Dispose()
    {
      _progressService.Unregister(this);
    }
  }
}
