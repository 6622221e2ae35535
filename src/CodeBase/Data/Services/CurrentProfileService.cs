/*
 * Keeps the current profile name in PlayerPrefs under one key and returns "__default" while that
 * key has never been set.
 */
using UnityEngine;

namespace CodeBase.Data.Services
{
  public class CurrentProfileService : ICurrentProfileService
  {
    private const string CurrentProfile = "CurrentProfile";

    public string Value
    {
      get => PlayerPrefs.HasKey(CurrentProfile) ? PlayerPrefs.GetString(CurrentProfile) : "__default";
      set => PlayerPrefs.SetString(CurrentProfile, value);
    }

    public void Dispose()
    {
    }
  }
}
