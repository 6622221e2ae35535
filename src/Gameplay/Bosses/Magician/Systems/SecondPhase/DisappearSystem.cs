/*
 * When the disappear ability becomes ready with a delay, clears its ready flag and cooldown and
 * plays conductor ability 1. The frame callback then hides the boss: marks it disappeared,
 * disables its collider, locks a transparent color, hides the sprite and unapplies all its
 * statuses. Last, it raises an appear request that carries the ability's delay.
 * MagicianAppearSystem brings the boss back.
 */
namespace Gameplay.Bosses.Magician.Systems.SecondPhase {
  using System.Collections.Generic;
  using Assets.CodeBase.Common;
  using Assets.CodeBase.View.Controllers.Enemies;
  using Entitas;
  using EffectProcessing.Common;
  using Midgets;

  public class DisappearSystem : ReactiveSystem<BossEntity> {
    private readonly IGroup<GameEntity> _bosses;
    private const int DisappearAbilityIndex = 1;

    public DisappearSystem(BossContext boss, GameContext game) : base(boss) =>
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.MagicianBoss, GameMatcher.Affectable));

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher.Ready.Added());

    /// <summary>
    /// The trigger fires only when Ready is added, and the entity must still be ready and delayed
    /// when the system runs.
    /// </summary>
    protected override bool Filter(BossEntity entity) => entity.isDisappearAbility && entity.isReady && entity.hasDelay;

    protected override void Execute(List<BossEntity> abilities) {
      foreach (BossEntity ability in abilities) {
        foreach (GameEntity boss in _bosses) {
          ability.isReady = false;
          RemoveCooldown(ability);
          // ability.Delay is read when the frame fires, not when the animation starts.
          boss.Conductor.Ability1FrameCallback = () => Disappear(boss, ability.Delay);
          boss.Conductor.PlayAbility(DisappearAbilityIndex);
        }
      }
    }

    private static void RemoveCooldown(BossEntity ability) {
      if (ability.hasCooldown) {
        ability.RemoveCooldown();
      }

      if (ability.hasCooldownLeft) {
        ability.RemoveCooldownLeft();
      }

      ability.isCooldownUp = false;
    }

    private void Disappear(GameEntity boss, float abilityDuration) {
      boss.isDisappeared = true;

      // Cleared first so later frames of ability 1 do not hide the boss again.
      boss.Conductor.Ability1FrameCallback = null;

      boss.hitDetector.Collider.enabled = false;
      boss.Appearance.TryLockColor(Colors.Transparent);
      ((EnemyGraphics)boss.Appearance).SrEnemy.enabled = false;

      foreach (var affectable in boss.Affectable.AllStatuses()) {
        affectable.isUnapplied = true;
      }

      // While this request still has Delay, MagicianAppearSystem's active group excludes it. It
      // triggers reappearance only once Delay is gone.
      CreateBossEntity.AsBossDependant().AddDelay(abilityDuration).isAppearRequest = true;
    }
  }
}
