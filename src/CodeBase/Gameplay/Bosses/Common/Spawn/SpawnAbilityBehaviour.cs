/*
 * On battle entry, creates a boss ability entity for the minion's affectable. The entity carries
 * this component's spawn points and is flagged as a spawn ability. SpawnPoint is the scene marker
 * those lists hold.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Gameplay.BehaviourModules;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.Common.Spawn
{
  public class SpawnAbilityBehaviour : EnemyDependant
  {
    public List<SpawnPoint> SpawnPoints;

    protected override void OnStart()
    {
      base.OnStart();
      // Setup waits for battle entry because it needs the minion entity's affectable.
      Parent.OnEnteredBattle += EnterBattleAsBoss;
    }

    private void EnterBattleAsBoss() =>
      SetupSpawnAbility(Parent.MinionEntity.Affectable);

    private void SetupSpawnAbility(IAffectable bossAffectable)
    {
      Assets.CodeBase.Common.Extensions.Extensions
        .With(global::Gameplay.Bosses.Midgets.CreateBossEntity.AsBossAbility(bossAffectable)
          .ReplaceSpawnPoints(SpawnPoints), x => x.isSpawnAbility = true);
    }
  }
  /// <summary>
  /// Pure data holder in the scene; it has no behaviour of its own.
  /// </summary>
  public class SpawnPoint : MonoBehaviour
  {
    public SpawnPointId Id;
    public bool Turned;
  }
}
