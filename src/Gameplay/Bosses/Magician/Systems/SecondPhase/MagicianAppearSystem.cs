/*
 * Makes the magician reappear once an appear request without Delay exists. Such requests come from
 * MagicianInvisibleShape when damage passes the threshold, or from DisappearSystem once their
 * delay is gone. The system shows the boss, destroys every appear request, delayed ones too, and
 * puts the disappear ability back on cooldown.
 */
namespace Gameplay.Bosses.Magician.Systems.SecondPhase {
  using System.Collections.Generic;
  using Assets.CodeBase.View.Controllers.Enemies;
  using global::Common.Timers.Cooldowns;
  using CodeBase.Infrastructure.Systems;
  using Entitas;

  public class MagicianAppearSystem : BufferedExecuteSystem<BossEntity> {
    private readonly IGroup<BossEntity> _activeRequests;
    private readonly IGroup<BossEntity> _allRequests;
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _abilities;

    private readonly List<BossEntity> _allRequestBuffer = new List<BossEntity>(2);

    /// <summary>
    /// The base buffer and the request buffer both start with room for two requests.
    /// </summary>
    public MagicianAppearSystem(BossContext boss, GameContext game) : base(2) {
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.MagicianBoss, GameMatcher.Affectable));
      _activeRequests = boss.GetGroup(BossMatcher.AllOf(BossMatcher.AppearRequest).NoneOf(BossMatcher.Delay));
      _allRequests = boss.GetGroup(BossMatcher.AppearRequest);
      _abilities = boss.GetGroup(BossMatcher.AllOf(BossMatcher.DisappearAbility, BossMatcher.CooldownDuration));
    }

    public override void Execute() {
      foreach (BossEntity request in _activeRequests.GetEntities(Buffer)) {
        foreach (GameEntity boss in _bosses) {
          Appear(boss);
          // Destroying the delayed requests too keeps a pending one from causing a second
          // appearance later.
          DestroyAllRequests();
          PutAbilityOnCooldown();
        }
      }
    }

    private void PutAbilityOnCooldown() {
      foreach (var ability in _abilities) {
        ability.PutOnCooldown(ability.CooldownDuration);
      }
    }

    private void DestroyAllRequests() {
      foreach (BossEntity request in _allRequests.GetEntities(_allRequestBuffer)) {
        request.Destroy();
      }
    }

    private void Appear(GameEntity boss) {
      ((EnemyGraphics)boss.Appearance).SrEnemy.enabled = true;

      // The sprite is always re-enabled. The reappear animation, collider and color are restored
      // only if the boss was actually disappeared, so a repeated pass does not replay them.
      if (boss.isDisappeared) {
        boss.Conductor.PlayAbility(3);
        boss.isDisappeared = false;
        boss.hitDetector.Collider.enabled = true;
        boss.Appearance.UnlockColor();
        boss.Appearance.ResetToDefaultColor();
      }
    }
  }
}
