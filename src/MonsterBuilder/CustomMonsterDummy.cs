/*
 * Test dummy that turns the attached minion into a monster type picked in the inspector and puts
 * it straight into battle. Awake loads the monster from the enemy repository and hands it to the
 * minion; Start registers the minion with the enemy pack, enters battle without the battle theme,
 * locks hero movement and subscribes to battle entry. While OverrideParryChecks is on, the
 * inspector list replaces the attack behaviour's parry check durations.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Gameplay.BehaviourModules.Common;
using UnityEngine;
using Zenject;
using System.Collections.Generic;
using CodeBase.View.Controllers.Hero;

namespace MonsterBuilder
{
  [RequireComponent(typeof(MinionController))]
  public class CustomMonsterDummy : MonoBehaviour
  {
    public MonsterTypeId MonsterTypeId;
    public List<float> ParryCheckDurations = new List<float> { 0.1f, 0.1f, 0.1f, 0.1f };
    public bool OverrideParryChecks;

    public bool HeroIsInvulnerable;

    private EnemyPackController _enemyPack;
    private MinionController _minionController;
    private Monster _monster;
    private HeroController _hero;

    [Inject]
    private void Construct(EnemyPackController enemyPack, HeroController hero)
    {
      _hero = hero;
      _enemyPack = enemyPack;
    }

    private void Awake()
    {
      _minionController = GetComponent<MinionController>();
      _monster = Repo.Enemies.Get(MonsterTypeId);

      OverwriteMonsterProperties();
      _minionController.SetMonster(_monster);
    }

    private void Start()
    {
      StartBattle();
      _minionController.OnEnteredBattle += OnEnteredBattle;
    }

    private void Update()
    {
      // Runs every frame, so toggling HeroIsInvulnerable in the inspector takes effect on the next
      // frame.
      Player.Get.State.SetInvulnerableBase(HeroIsInvulnerable);
    }

    private void OnEnteredBattle()
    {
      // Applied again on each battle entry, so the inspector values hold after the minion starts a
      // battle.
      if (OverrideParryChecks)
        _minionController.GetComponent<AttackBehaviour>().ParryCheckDurations = ParryCheckDurations;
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
      // Skipped outside play mode and when the override is off, leaving the behaviour's own
      // durations.
      if (!Application.isPlaying || !OverrideParryChecks)
        return;

      _minionController.GetComponent<AttackBehaviour>().ParryCheckDurations = ParryCheckDurations;
    }
  }
}
