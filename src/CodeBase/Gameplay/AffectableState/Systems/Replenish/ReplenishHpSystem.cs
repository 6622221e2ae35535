/*
 * While an entity has CooldownUp, adds its effective HP regen stat to its current HP and puts it
 * back on a one-second cooldown. The entity then leaves the group until CooldownUp is set again,
 * so regen is applied about once per period.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Infrastructure.Systems;
using Common.Timers.Cooldowns;
using Entitas;
using Mechanics;

namespace CodeBase.Gameplay.AffectableState.Systems.Replenish
{
  public class ReplenishHpSystem : BufferedExecuteSystem<GameEntity>
  {
    private const float HpRegenPeriod = 1f;
    private readonly IGroup<GameEntity> _replenishers;

    public ReplenishHpSystem(GameContext game) : base(16)
    {
      _replenishers = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.Affectable,
        GameMatcher.ReplenishingHp,
        GameMatcher.CooldownUp));
    }

    public override void Execute()
    {
      foreach (GameEntity replenisher in _replenishers.GetEntities(Buffer))
      {
        IAffectable affectable = replenisher.Affectable;

        affectable.ModifyCurrentHp(
          affectable.MainStats[StatsMain.HPRegen].Effective);

        replenisher.PutOnCooldown(HpRegenPeriod);
      }
    }
  }
}
