/*
 * Forwards a completed achievement to both the Steam and GOG Galaxy providers.
 */
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Infrastructure.GogGalaxy;
using CodeBase.Infrastructure.Steam;
using UnityEngine;

namespace CodeBase.Gameplay.Achievements.Systems
{
  public class AchievementsProvider
  {
    private readonly GogGalaxyProvider _gogGalaxyProvider;
    private readonly SteamProvider _steamProvider;

    public AchievementsProvider(SteamProvider steamProvider, GogGalaxyProvider gogGalaxyProvider)
    {
      _steamProvider = steamProvider;
      _gogGalaxyProvider = gogGalaxyProvider;
    }

    public void Complete(AchievementTypeId typeId)
    {
      // Each platform is checked on its own, so when one platform is not initialized it only logs
      // an error and the other platform is still reported to.
      if (_steamProvider.Initialized)
        _steamProvider.UpdateAchievement(typeId);
      else
        Debug.LogError("[Steamworks.NET] SteamProvider no initialized.");

      if (_gogGalaxyProvider.Initialized)
        _gogGalaxyProvider.Achievement.UpdateAchievement(typeId);
      else Debug.LogError("[GOGGalaxy] GogGalaxyProvider no initialized.");
    }
  }
}
