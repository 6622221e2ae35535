/*
 * Test dummy that turns the attached minion into the fixed MonsterBuilderDummy type with attacks
 * tuned in the inspector, and puts it straight into battle. Awake fetches the monster, writes the
 * delay between attack series, the attack count and the max hits per series onto it, and only then
 * hands it to the minion. Start registers the minion, enters battle without the battle theme and
 * locks hero movement; each battle entry pushes the parry check durations to the minion's
 * AutoAttack.
 */
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.Enemies;
using Gameplay.BehaviourModules.Common;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using CodeBase.View.Controllers.Hero;

namespace MonsterBuilder
{
  [RequireComponent(typeof(MinionController))]
  public class SimpleMonsterDummy : MonoBehaviour
  {
    private EnemyPackController _enemyPack;
    private MinionController _minionController;
    private Assets.CodeBase.Gameplay.Mechanics.Monsters.Monster _monster;
    private HeroController _hero;

    /// <summary>
    /// The 1 to 10 limits apply in the inspector only; code can still set other values.
    /// </summary>
    [Range(1, 10)] public int AttackCount = 1;
    [Range(1, 10)] public int MaxHitsInSeries = 4;

    public float DelayBetweenAttackSeries = 2;
    public List<float> ParryCheckDurations = new List<float> { 0.1f, 0.1f, 0.1f, 0.1f };

    public MinionController MinionController => GetComponent<MinionController>();

    [Inject]
    private void Construct(EnemyPackController enemyPack, HeroController hero)
    {
      _hero = hero;
      _enemyPack = enemyPack;
    }

    private void Awake()
    {
      _minionController = MinionController;
      _monster = Repo.Enemies.Get(MonsterTypeId.MonsterBuilderDummy);

      // Runs before SetMonster so the minion receives the monster with the inspector values
      // already written.
      OverwriteMonsterProperties();
      _minionController.SetMonster(_monster);
    }

    private void Start()
    {
      StartBattle();

      _minionController.OnEnteredBattle += OnEnteredBattle;
    }

    private void OnEnteredBattle()
    {
      _minionController.GetComponent<AutoAttack>().ParryCheckDurations = ParryCheckDurations;
    }

    private void StartBattle()
    {
      _enemyPack.Register(_minionController);
      _minionController.RegisterInBattle();
      _enemyPack.EnterBattle(null, playBattleTheme: false);
      _hero.MovementLockedByStopZone = true;
    }

    private void OverwriteMonsterProperties()
    {
      if (!Application.isPlaying)
        return;

      _monster.AttackSpeed.Base = DelayBetweenAttackSeries;
      _monster.AttackCount = AttackCount;
      _monster.MaxHitsInSeries = MaxHitsInSeries;
    }
  }
}
