/*
 * Each cleanup pass destroys every entity that is affectable and killed but is not the hero. The
 * group's entities are first copied into the inherited buffer, so destroying them does not alter
 * the collection being looped over.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.MonsterLifecycle
{
  public class CleanUpKilledMonstersSystem : BufferedCleanupSystem<GameEntity>
  {
    private readonly IGroup<GameEntity> _killed;

    public CleanUpKilledMonstersSystem(GameContext game)
    {
      _killed = game.GetGroup(GameMatcher
        .AllOf(GameMatcher.Affectable, GameMatcher.Killed)
        .NoneOf(GameMatcher.Hero));
    }

    protected override void Cleanup()
    {
      foreach (GameEntity entity in _killed.GetEntities(Buffer))
        entity.Destroy();
    }
  }
}
