/*
 * Reacts to a midget boss in phase two losing its Transforming flag, which happens when the coat
 * rip-off ends in SetupMidgetBossSecondPhaseSystem. It then destroys every active sequence-pause
 * ability and marks each boss-dependant devastate ability's cooldown as up, so devastate is
 * available as soon as the second form appears.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.Bosses.Midgets.Systems.SecondPhase.Systems
{
  public class DevastateOnSecondEnterPhaseSystem : ReactiveSystem<GameEntity>
  {
    private readonly List<BossEntity> _buffer = new List<BossEntity>(1);

    private readonly IGroup<BossEntity> _devastateAbilities;
    private readonly IGroup<BossEntity> _sequencePauses;

    public DevastateOnSecondEnterPhaseSystem(GameContext game, BossContext midgetBoss) : base(game)
    {
      _devastateAbilities = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.DevastateAbility, BossMatcher.BossDependant));
      _sequencePauses = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.SequencePause, BossMatcher.ActiveAbility));
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.Transforming.Removed());

    protected override bool Filter(GameEntity entity) =>
      entity.isMidgetBoss && entity.isEnteredSecondPhase;

    protected override void Execute(List<GameEntity> bosses)
    {
      foreach (GameEntity boss in bosses)
      {
        // Buffered because destroying a pause removes it from the group being iterated.
        foreach (BossEntity ability in _sequencePauses.GetEntities(_buffer))
          ability.Destroy();

        foreach (BossEntity ability in _devastateAbilities)
          ability.isCooldownUp = true;
      }
    }
  }
}
