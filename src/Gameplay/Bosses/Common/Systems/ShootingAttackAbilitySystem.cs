/*
 * Reacts to boss abilities that newly match ShootingAttackAbility, AttackSettings, Index and
 * Ready, and makes each boss's ShootBehaviour fire with the ability's index and settings. The
 * optional bullet prefab and spawn point are passed as null when the ability does not provide
 * them. The spawn point comes from BulletSpawnPoint, which resolves the first selected id against
 * the ability's SpawnPoints list.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Gameplay.Common;
using CodeBase.Gameplay.Projectiles.Views;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.Bosses.FishermenTown.Tormentress;
using Gameplay.Bosses;
namespace Gameplay.Bosses.Common.Systems {
  public class ShootingAttackAbilitySystem : ReactiveSystem<BossEntity> {
    private readonly IGroup<GameEntity> _bosses;
    public ShootingAttackAbilitySystem(GameContext game, BossContext boss) : base(boss) {
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.Boss, GameMatcher.Conductor, GameMatcher.Affectable));
    }
    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) {
      return context.CreateCollector(
        BossMatcher
          .AllOf(BossMatcher.ShootingAttackAbility, BossMatcher.AttackSettings, BossMatcher.Index, BossMatcher.Ready)
          .Added()
        );
    }
    /// <summary>
    /// Flags are re-checked when the batch runs, and ActiveAbility is required here even though the
    /// trigger does not include it.
    /// </summary>
    protected override bool Filter(BossEntity entity) {
      return entity.isShootingAttackAbility && entity.isActiveAbility && entity.isReady;
    }
    protected override void Execute(List<BossEntity> entities) {
      foreach (var ability in entities) {
        foreach (var boss in _bosses) {
          // Cleared before shooting, and only when at least one matching boss exists.
          ability.isReady = false;
          SpawnPoint bulletSpawnPoint = BulletSpawnPoint(ability);
          boss.GameMonster.GetBehaviour<ShootBehaviour>()
            ?.Shoot(
              ability.Index,
              ability.AttackSettings,
              ability.hasBulletPrefab ? ability.BulletPrefab : null,
              bulletSpawnPoint
            );
        }
      }
    }

    /// <summary>
    /// Returns null when no ids are selected or no spawn point has the first id; for example,
    /// selected ids [B, C] against spawn points [A, B] give point B, and extra selected ids are
    /// ignored.
    /// </summary>
    private static SpawnPoint BulletSpawnPoint(BossEntity ability) {
      var bulletSpawnPoint = (SpawnPoint)null;
      if (ability.hasSelectedSpawnPoints && !ability.SelectedSpawnPoints.IsNullOrEmpty()) {
        bulletSpawnPoint = ability.SpawnPoints.Find(x => x.Id == ability.SelectedSpawnPoints[0]);
      }
      return bulletSpawnPoint;
    }
  }
}
