/*
 * Destroys every entity carrying AchievementUpdateRequest during the cleanup phase, after the
 * execute systems have read them.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.Achievements.Systems
{
  public class CleanupAchievementRequestsSystem : BufferedCleanupSystem<GameEntity>
  {
    private readonly IGroup<GameEntity> _requests;

    public CleanupAchievementRequestsSystem(GameContext game)
    {
      _requests = game.GetGroup(GameMatcher.AllOf(GameMatcher.AchievementUpdateRequest));
    }

    protected override void Cleanup()
    {
      // Iterates a buffered copy of the group, because destroying entities would otherwise change
      // the live group during the loop.
      foreach (GameEntity request in _requests.GetEntities(Buffer))
        request.Destroy();
    }
  }
}
