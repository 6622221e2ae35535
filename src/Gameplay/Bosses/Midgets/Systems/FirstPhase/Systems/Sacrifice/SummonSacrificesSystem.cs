/*
 * Summons sacrifice minions for the midget boss. For each ready, active summon ability, paired
 * with each boss and setup, it picks the first free enemy spot when more than one is free and
 * plays the summon FX there, then clears the ability's Ready flag. The callback passed to the FX's
 * PlayWithChildren places a random monster from the ability's SummonTypeIds on that spot. The
 * monster is flagged as a boss-dependant summon with a simple HP bar, no death FX and hidden
 * damage values. The callback skips placement if the player died, the boss is gone or the battle
 * has not begun.
 */
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Infrastructure.Systems;
using Common.Extensions;
using Entitas;
using Gameplay.Components;
using Infrastructure.Injection;
using UnityEngine;
using Object = UnityEngine.Object;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers.Enemies;

namespace Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.Sacrifice
{
  public class SummonSacrificesSystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<BossEntity> _abilities;
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _setups;
    private readonly LazyResolve<EnemyPackController> _enemyPack;
    private readonly EnemyRepository _enemyRepository;

    public SummonSacrificesSystem(GameContext game, BossContext midgetBoss,
      LazyResolve<EnemyPackController> enemyPack, EnemyRepository enemyRepository)
    {
      _enemyPack = enemyPack;
      _enemyRepository = enemyRepository;
      _abilities = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.MinionSummonAbility, BossMatcher.ActiveAbility,
        BossMatcher.Ready, BossMatcher.SummonTypeIds));

      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.MidgetBoss, GameMatcher.WorldPosition));
      _setups = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.MidgetBossSetup, BossMatcher.BossDependant));
    }

    public override void Execute()
    {
      foreach (BossEntity ability in _abilities.GetEntities(Buffer))
      foreach (GameEntity boss in _bosses)
      foreach (BossEntity bossAbilityEntity in _setups)
      {
        // More than one free spot is required, so with exactly one free spot nothing is summoned,
        // yet the ability is still marked not ready.
        if (_enemyPack.Value.VacantSpots().Count() > 1)
        {
          // The summon goes to the first spot that VacantSpots reports as free.
          Transform vacantSpot = _enemyPack.Value.VacantSpots().First();
          Summon(vacantSpot, ability.SummonTypeIds,
            bossAbilityEntity.MidgetBossSetup.SummonFxPref, boss);
        }

        // Readiness is consumed even when no summon happened.
        ability.isReady = false;
      }
    }

    private void Summon(Transform at, MonsterTypeId[] summonTypeIds, SpriteFX fxPref,
      GameEntity bossEntity) =>
      Injected.Instantiate(fxPref, at.position.AddX(-0.18f).AddY(0.8f), Quaternion.identity)
        .With(x => x.SpriteRenderer.sortingOrder =
          325 - _enemyPack.Value.MonsterOrderFor(at) + 1).PlayWithChildren(() =>
        {
          // The boss can die or be removed while the FX plays, so its state is checked again
          // before placing anything.
          if (Assets.CodeBase.Gameplay.Player.Get.IsDead || !bossEntity.IsSafeEnabled() || !bossEntity.hasGameMonster ||
              bossEntity.GameMonster.IsDestroyedOrNull())
            return;

          if (!Assets.CodeBase.Common.Game.Battle.HasBegan)
            return;
          
          // The monster type is chosen when the FX callback runs, not when the summon starts.
          PlaceMonster(summonTypeIds.PickRandom(), at);
        });

    /// <summary>
    /// SetupRegistered is called with false, and the returned controller then has summon,
    /// boss-dependant and display flags set on it.
    /// </summary>
    private void PlaceMonster(MonsterTypeId monsterTypeId, Transform vacantSpot) => _enemyPack.Value
      .SetupRegistered(PrepareMonster((int) monsterTypeId), vacantSpot, false)
      .With(x => x.MinionEntity.isSummon = true)
      .With(x => x.MinionEntity.isBossDependant = true)
      .With(x => x.EnemyUI.SimpleViewForHpBar = true)
      .With(x => x.Monster.NoDeathFx = true)
      .With(x => x.HideDamageValues = true);

    /// <summary>
    /// The monster definition is fetched from the repository by its numeric type id.
    /// </summary>
    private Monster PrepareMonster(int id) => _enemyRepository.Get(id);
  }
}
