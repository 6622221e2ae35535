/*
 * For each update request that has an achievement type, compares the saved progress value with the
 * repository's target value. When the target is reached for the first time, both the request
 * entity and the saved progress are flagged as fulfilled.
 */
using CodeBase.Data;
using CodeBase.Infrastructure.Systems;
using Data.Services;
using Entitas;
using StaticData.Repositories;

namespace CodeBase.Gameplay.Achievements.Systems
{
  public class MarkFulfilledAchievementSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly AchievementsRepository _achievementsRepository;
    private readonly IProgressService _progressService;
    private readonly IGroup<GameEntity> _updateAchievementRequests;

    public MarkFulfilledAchievementSystem(
      GameContext game,
      IProgressService progressService,
      AchievementsRepository achievementsRepository)
    {
      _progressService = progressService;
      _achievementsRepository = achievementsRepository;

      _updateAchievementRequests = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.AchievementUpdateRequest,
        GameMatcher.AchievementType));
    }

    public override void Execute()
    {
      foreach (GameEntity updateAchievementRequest in _updateAchievementRequests.GetEntities(Buffer))
      {
        global::CodeBase.Gameplay.Mechanics.Achievement achievementMechanics =
          _achievementsRepository[updateAchievementRequest.AchievementType];

        AchievementProgress achievementProgress = _progressService.Progress.AchievementsData
          .Achievements[updateAchievementRequest.AchievementType];

        // Example: with target 10, a current value of 9 is skipped and 10 or more marks it.
        // Progress that is already fulfilled is skipped, so later requests never flag it again.
        if (achievementProgress.Fulfilled || achievementProgress.CurrentValue < achievementMechanics.Value)
          continue;

        // ShowFulfilledAchievementSystem picks up this entity flag; the request entity itself is
        // destroyed at cleanup.
        updateAchievementRequest.isAchievementFulfilled = true;
        achievementProgress.Fulfilled = true;
      }
    }
  }
}
