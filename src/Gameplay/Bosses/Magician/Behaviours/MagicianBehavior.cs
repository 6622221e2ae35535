/*
 * Turns this enemy into the magician boss when it enters battle. It places the boss on a spot,
 * marks its game entity as a first-phase boss, disables the arbiter and gives the ability picker
 * the sequence graph. It then creates boss ability entities for projectile, spawn, dagger and
 * disappear abilities and requests the first ability node. The conductor's damage frames set
 * isPerformedAttack, which SetupDaggerAttackSystem consumes to spawn daggers. Defeat sets a dialog
 * knowledge flag, and CleanUp raises a cleaning-up request entity for the monster.
 */
namespace Gameplay.Bosses.Magician.Behaviours {
  using System;
  using System.Collections.Generic;
  using Assets.CodeBase.Gameplay.BehaviourModules;
  using Assets.CodeBase.Gameplay.Mechanics.Events;
  using Assets.CodeBase.View.Controllers.Enemies;
  using Assets.Entitas;
  using Entitas;
  using Midgets;
  using Bosses.AbilityScenarios;
  using Bosses.AbilityScenarios.Sequences;
  using Bosses.AbilityScenarios.Sequences.Nodes;
  using Assets.CodeBase.Common.Extensions;
  using CodeBase.Gameplay.Bosses.Common.Spawn;
  using Zenject;

  public class MagicianBehavior : BehaviourModule {
    public float DisappearCooldown = 20f;

    public AbilitySequenceGraph AbilitySequenceGraph;

    public SpawnPoint CardStartPoint;
    public SpawnPoint SwordWallSpawnPoint;

    private EnemyPackController _enemyPack;
    private IBossAbilityPicker _abilityPicker;

    /// <summary>
    /// Filled in OnAwake, so it is ready before EnterBattleAsBoss reads it in SetupDaggerAttacks.
    /// </summary>
    public DirectedAttackContainer[] DaggerContainers { get; set; }

    [Inject]
    public void Construct(EnemyPackController enemyPack, IBossAbilityPicker bossAbilityPicker) {
      _abilityPicker = bossAbilityPicker;
      _enemyPack = enemyPack;
    }

    protected override void OnAwake() {
      base.OnAwake();
      DaggerContainers = GetComponentsInChildren<DirectedAttackContainer>();
    }

    protected override void OnStart() {
      base.OnStart();

      SubscribeConductor();
      Parent.OnEnteredBattle += EnterBattleAsBoss;
      Parent.MonsterKilled += (MonsterKilledArgs e) => Player.Knowledge.Dialogs.Circus.MagicianDefeated = true;
    }

    private void EnterBattleAsBoss() {
      PlaceOnSpot();
      SetupBossEntity();
      Parent.Arbiter.Disable();
      _abilityPicker.Initialize(AbilitySequenceGraph, Monster);
      SetupThrowProjectile();
      SetupDaggerAttacks();
      SetupDisappearAbility();

      // Raised only after every ability entity above has been created.
      CreateBossEntity.Empty().isNextAbilityNodeRequest = true;
    }

    private void PlaceOnSpot() {
      // Uses the second entry of EnemySpots, so the pack needs at least two spots.
      _enemyPack.PlaceOnSpot(Parent, _enemyPack.EnemySpots[1], true);
    }

    private void SetupBossEntity() {
      Parent.MinionEntity
        .AddTransform(transform)
        .ReplacePhase(BossPhase.First)
        .With(x => x.isBoss = true)
        .With(x => x.isMagicianBoss = true)
        .With(x => x.isEnteredFirstPhase = true);
    }

    private void SetupThrowProjectile() {
      // Each statement starts its own AsBossAbility() chain on the monster and sets a single flag.
      Monster.AsBossAbility().With(x => x.isThrowProjectileAbility = true);
      Monster.AsBossAbility().With(x => x.isStartCast = true);
      Monster.AsBossAbility().With(x => x.isEndCast = true);
      Monster.AsBossAbility().With(x => x.isThrowCustomProjectileAbility = true);
      // The spawn ability receives the card start point and the sword wall point in that order.
      Monster.AsBossAbility().AddSpawnPoints(new List<SpawnPoint> { CardStartPoint, SwordWallSpawnPoint }).With(x => x.isSpawnAbility = true);
    }

    private void SetupDisappearAbility() {
      // MagicianAppearSystem reads this cooldown duration to put the ability back on cooldown
      // after the boss reappears.
      Monster.AsBossAbility().AddCooldownDuration(DisappearCooldown).With(x => x.isDisappearAbility = true);
    }

    private void SetupDaggerAttacks() {
      // Maps a container's ability to the flag that marks its entity. For example, a container set
      // to DirectedAttack3 gets isDirectedAttack3Ability.
      Dictionary<BossAbility, Action<BossEntity>> switches = new Dictionary<BossAbility, Action<BossEntity>> {
        { BossAbility.DirectedAttack1, e => e.isDirectedAttack1Ability = true },
        { BossAbility.DirectedAttack2, e => e.isDirectedAttack2Ability = true },
        { BossAbility.DirectedAttack3, e => e.isDirectedAttack3Ability = true },
        { BossAbility.DirectedAttack4, e => e.isDirectedAttack4Ability = true },
      };

      foreach (DirectedAttackContainer daggerContainer in DaggerContainers) {
        // Containers whose ability is not one of the four directed attacks are skipped and create
        // no entity.
        if (switches.ContainsKey(daggerContainer.Ability)) {
          BossEntity bossAbility = Monster.AsBossAbility().AddDirectedAttackArrays(daggerContainer.DirectedAttackArrays);
          switches[daggerContainer.Ability].Invoke(bossAbility);
        }
      }
    }
    
    private void SubscribeConductor() {
      EnemyConductor conductor = Parent.Conductor;

      // Both damage frames raise the same flag. SetupDaggerAttackSystem spawns a dagger for each
      // active directed attack ability and clears the flag again.
      conductor.DamageFrameCallback = () => Parent.MinionEntity.isPerformedAttack = true;
      conductor.Damage2FrameCallback = () => Parent.MinionEntity.isPerformedAttack = true;
    }

    public override void CleanUp() {
      base.CleanUp();
      Parent.OnEnteredBattle -= EnterBattleAsBoss;
      CreateEntity.Empty().AddAffectable(Monster).isCleaningBossUp = true;
    }
  }
}
