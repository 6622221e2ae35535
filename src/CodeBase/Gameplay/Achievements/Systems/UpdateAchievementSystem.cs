/*
 * Adds the value of each update request to the saved achievement progress. A request with a
 * parameter adds its value only when TryAddParamWith returns true, while a request without a
 * parameter always adds it.
 */
using CodeBase.Infrastructure.Systems;
using Data.Services;
using Entitas;

namespace CodeBase.Gameplay.Achievements.Systems
{
  public class UpdateAchievementSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly IProgressService _progressService;
    private readonly IGroup<GameEntity> _updateAchievementRequests;

    public UpdateAchievementSystem(
      GameContext game,
      IProgressService progressService)
    {
      _progressService = progressService;

      // Requests that have no value component are not matched here, but
      // MarkFulfilledAchievementSystem still checks them.
      _updateAchievementRequests = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.AchievementUpdateRequest,
        GameMatcher.AchievementType,
        GameMatcher.AchievementValueToAdd));
    }

    public override void Execute()
    {
      foreach (GameEntity updateAchievementRequest in _updateAchievementRequests.GetEntities(Buffer))
      {
        if (updateAchievementRequest.hasAchievementParameterToAdd)
        {
          if (_progressService.Progress.AchievementsData
            .TryAddParamWith(updateAchievementRequest.AchievementType, updateAchievementRequest.AchievementParameterToAdd))
            _progressService.Progress.AchievementsData
              .UpdateAchievementProgress(updateAchievementRequest.AchievementType,
              updateAchievementRequest.AchievementValueToAdd);
          // Without this continue, a parameterized request would fall through and add its value a
          // second time, or add it even when the parameter was rejected.
          continue;
        }

        _progressService.Progress.AchievementsData
          .UpdateAchievementProgress(updateAchievementRequest.AchievementType,
          updateAchievementRequest.AchievementValueToAdd);
      }
    }
  }
}
