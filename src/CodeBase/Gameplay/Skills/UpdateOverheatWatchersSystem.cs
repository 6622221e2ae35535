/*
 * Each frame, matches every overheat watcher to the overheat skill with the same spell id. The
 * watcher is deactivated when that skill's level is zero or below. Otherwise it is given the level
 * as a fraction of the skill's max.
 */
using Entitas;

namespace CodeBase.Gameplay.Skills
{
  public class UpdateOverheatWatchersSystem : IExecuteSystem
  {
    private readonly IGroup<GameEntity> _overheatSkills;
    private readonly IGroup<GameEntity> _overheatWatchers;

    public UpdateOverheatWatchersSystem(GameContext game)
    {
      _overheatWatchers = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.OverheatWatcher,
        GameMatcher.WatchingSkillId));

      _overheatSkills = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.SpellId,
        GameMatcher.OverheatLevel,
        GameMatcher.OverheatMax));
    }

    public void Execute()
    {
      foreach (GameEntity watcher in _overheatWatchers)
      {
        foreach (GameEntity overheatSkill in _overheatSkills)
        {
          if (overheatSkill.SpellId != watcher.WatchingSkillId)
            continue;

          if (overheatSkill.OverheatLevel <= 0)
          {
            watcher.OverheatWatcher.Deactivate();
            continue;
          }

          // Example: level 15 of max 20 gives 0.75.
          float normalized = overheatSkill.OverheatLevel / overheatSkill.OverheatMax;
          watcher.OverheatWatcher.SetOverheat(normalized);
        }
      }
    }
  }
}
