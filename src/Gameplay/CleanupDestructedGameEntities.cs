/*
 * Destroys every game-context entity marked Destructed on each cleanup pass, copying the group
 * into Buffer first so destroying entities does not alter the list being iterated.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay
{
  public class CleanupDestructedGameEntities : BufferedCleanupSystem<GameEntity>
  {
    private readonly IGroup<GameEntity> _destructed;

    public CleanupDestructedGameEntities(GameContext game) : base(64) =>
      _destructed = game.GetGroup(GameMatcher
        .AllOf(GameMatcher.Destructed));

    protected override void Cleanup()
    {
		foreach (var entity in _destructed.GetEntities(Buffer))
			entity.Destroy();
    }
  }
}
