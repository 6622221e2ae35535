/*
 * Registers one game-context index that files each entity having both BuildupBar and EffectLink
 * under its effectLink Id, which GetBuildupBars reads back.
 */
using Entitas;
using Zenject;

namespace Common.EntityIndices
{
  public class GameEntityIndices : IInitializable
  {
    public const string StatusBuildupBars = "StatusBuildupBars";

    private readonly GameContext _game;

    public GameEntityIndices(GameContext game) => 
      _game = game;

    public void Initialize() => 
      _game.AddEntityIndex(new EntityIndex<GameEntity, int>(StatusBuildupBars, 
        _game.GetGroup(GameMatcher.AllOf(GameMatcher.BuildupBar, GameMatcher.EffectLink)), 
        (entity, _) => entity.effectLink.Id));
  }
}
