/*
 * Keeps one list of objects that read saved progress and another of those that also write it.
 * DistributeProgress hands the shared ProgressData to each live reader and then raises
 * LoadingFinished. CollectProgress has each live writer update that same object.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Data;
using Common.Extensions;
using Infrastructure.Progress;
using UnityEngine;

namespace Data.Services
{
  public class ProgressService : IProgressService
  {
    private readonly List<ISavedProgress> ProgressWriters;
    private readonly List<ISavedProgressReader> ProgressReaders;
    /// <summary>
    /// Set by DistributeProgress and cleared by CleanUp; while it is set, Register loads a late
    /// reader at once so it does not miss the data.
    /// </summary>
    private bool _alreadyDistributed;

    public event Action LoadingFinished;
    public ProgressData Progress { get; set; }

    public ProgressService()
    {
      ProgressWriters = new List<ISavedProgress>();
      ProgressReaders = new List<ISavedProgressReader>();
    }

    public void Register(ISavedProgressReader progressReader)
    {
      // A reader that also implements ISavedProgress is listed as a writer too, so one call
      // registers both roles; repeats are ignored.
      ISavedProgress savedProgress = progressReader as ISavedProgress;
      if (savedProgress != null && !ProgressWriters.Contains(savedProgress))
        ProgressWriters.Add(savedProgress);

      if (!ProgressReaders.Contains(progressReader))
        ProgressReaders.Add(progressReader);

      if (_alreadyDistributed)
        progressReader.LoadProgress(Progress);
    }

    public void Unregister(ISavedProgressReader progressReader)
    {
      ISavedProgress savedProgress = progressReader as ISavedProgress;
      if (savedProgress != null && ProgressWriters.Contains(savedProgress))
        ProgressWriters.Remove(savedProgress);

      if (ProgressReaders.Contains(progressReader))
        ProgressReaders.Remove(progressReader);
    }

    public void CleanUp()
    {
      ProgressWriters.Clear();
      ProgressReaders.Clear();
      _alreadyDistributed = false;
    }

    public void DistributeProgress()
    {
      // Runs from the end so a reader that unregisters itself inside LoadProgress does not shift
      // the next one out of reach. Entries flagged by IsDestroyedOrNull stay listed but are
      // skipped.
      for (var index = ProgressReaders.Count - 1; index >= 0; index--)
      {
        var progressReader = ProgressReaders[index];
        if (progressReader.IsDestroyedOrNull())
          continue;
        
        try
        {
          progressReader.LoadProgress(Progress);
        }
        catch (Exception ex)
        {
          // A failing reader is logged and the loop goes on, so it cannot stop the rest, or
          // LoadingFinished, from running.
          Debug.LogError(ex);
        }
      }

      _alreadyDistributed = true;
      LoadingFinished?.Invoke();
    }

    public void CollectProgress()
    {
      for (var index = ProgressWriters.Count - 1; index >= 0; index--)
      {
        var progressWriter = ProgressWriters[index];
        if (progressWriter.IsDestroyedOrNull())
          continue;
        
        try
        {
          progressWriter.UpdateProgress(Progress);
        }
        catch (Exception ex)
        {
          Debug.LogError(ex);
        }
      }
    }
  }
}
