using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Bosses;
using CodeBase.Gameplay.Common;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems
{
  /// <summary>
  /// Asks each boss conductor to play the summon ability's animation; SummonSystem later places the
  /// minions.
  /// </summary>
  public class StartSummonSystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _summonAbilities;

    public StartSummonSystem(GameContext game, BossContext boss)
    {
      _summonAbilities = boss.GetGroup(BossMatcher.AllOf(BossMatcher.AllySummonAbility,
        BossMatcher.ActiveAbility, BossMatcher.Ready, BossMatcher.Index));
      _bosses = game.GetGroup(
        GameMatcher.AllOf(GameMatcher.Boss, GameMatcher.Conductor, GameMatcher.WorldPosition));
    }

    public override void Execute()
    {
      foreach (BossEntity ability in _summonAbilities.GetEntities(Buffer))
      {
        foreach (GameEntity boss in _bosses)
          boss.Conductor.PlayAbility(ability.Index);
        // Removing Index drops the ability out of this group, so the animation starts only once;
        // it is removed after every boss has read it.
        if (_bosses.count > 0)
          ability.RemoveIndex();
      }
    }
  }
}
