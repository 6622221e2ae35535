/*
 * On each battle entry, creates a boss ability entity for the minion's affectable. The entity
 * carries this component's spawn points and is flagged as an ally spawn ability.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Gameplay.BehaviourModules;

namespace CodeBase.Gameplay.Bosses.Common.Spawn
{
  public class AllySpawnAbilityBehaviour : EnemyDependant
  {
    public List<SpawnPoint> SpawnPoints;

    protected override void OnStart()
    {
      base.OnStart();
      Parent.OnEnteredBattle += EnterBattle;
    }

    /// <summary>
    /// Every battle entry adds another ability entity.
    /// </summary>
    private void EnterBattle() =>
      SetupSpawnAbility(Parent.MinionEntity.Affectable);

    private void SetupSpawnAbility(IAffectable bossAffectable)
    {
      Assets.CodeBase.Common.Extensions.Extensions
        .With(global::Gameplay.Bosses.Midgets.CreateBossEntity.AsBossAbility(bossAffectable)
          .ReplaceSpawnPoints(SpawnPoints), x => x.isAllySpawnAbility = true);
    }
  }
}
