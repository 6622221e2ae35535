/*
 * Hands out increasing numbers per Identity and persists the counters through the progress
 * service. Initialize registers the object with the progress service and Dispose unregisters it.
 * LoadProgress replaces the dictionary with the saved one, and UpdateProgress writes this same
 * dictionary object back, so later Next calls change the saved data's dictionary too.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Data;
using Assets.CodeBase.Infrastructure.Identifiers;
using Data.Services;
using Infrastructure.Progress;
using Zenject;

namespace Infrastructure.Identifiers
{
  public class GameIdentifiers : IIdentifierService, ISavedProgress, IInitializable, IDisposable
  {
    private readonly IProgressService _progressService;

    private Dictionary<Identity, int> _identifiers = new Dictionary<Identity, int>();


    public GameIdentifiers(IProgressService progressService)
    {
      _progressService = progressService;
    }

    /// <summary>
    /// An identity with no counter starts from 1 and is pre-incremented, so its first number is 2.
    /// The next call reads 2 and returns 3, storing each result as the new counter.
    /// </summary>
    public int Next(Identity identity)
    {
      if (!_identifiers.TryGetValue(identity, out var number))
        number = 1;

      int result = ++number;

      _identifiers[identity] = result;

      return result;
    }

    public void Initialize()
    {
      _progressService.Register(this);
    }

    public void Dispose()
    {
      _progressService.Unregister(this);
    }

    public void LoadProgress(ProgressData progress) => 
      _identifiers = progress.GameIdentifiersData.Identifiers;

    public void UpdateProgress(ProgressData progress) =>
      progress.GameIdentifiersData.Identifiers = _identifiers;
  }
}
