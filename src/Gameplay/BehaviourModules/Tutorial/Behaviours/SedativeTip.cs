/*
 * Shows a tip once a battle has started and the active enemy pack holds a minion with the
 * SedateAnimal quest mark, and fades it out when PackToDefeat is defeated. OnStart subscribes to
 * battle start and pack defeat, and Update scans the pack each frame until the tip is shown. If
 * the player dies while the tip is shown, it is hidden at once and both flags reset, so the next
 * battle start can show it again.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using Assets.CodeBase.View.Controllers.Locations;
using CodeBase.Settings;
using Common.Extensions;
using Gameplay.BehaviourModules.Tutorial.Systems;
using Mechanics;
using TMPro;
using Zenject;
using UnityEngine;

namespace Gameplay.BehaviourModules.Tutorial.Behaviours {
  public class SedativeTip : ControllerBase {
    public PackSpawn PackToDefeat;
    public TutorialTip Tip;
    public TextMeshProUGUI TipText;
    public float FadeTime = 0.3f;

    private EnemyPackController _enemyPack;
    private bool _activated;
    private bool _isBattleActive;
    private Battle _battle;

    [Inject]
    private void Construct(EnemyPackController enemyPack, ISettings settings, Battle battle) {
      _battle = battle;
      _enemyPack = enemyPack;
    }

    protected override void OnStart() {
      base.OnStart();
      _battle.BattleStarted += BattleStarted;
      PackToDefeat.Defeated += OnDefeated;
    }

    protected override void OnDestroying() {
      _battle.BattleStarted -= BattleStarted;
      PackToDefeat.Defeated -= OnDefeated;
    }

    public override void Update() {
      base.Update();
      
      // Scans only between battle start and activation; once the tip is shown, the scan stops.
      if (_activated == false && _isBattleActive) {
          ActivateWhenReadyToSedate();
      }

      if (Player.IsDead && _activated) {
        _isBattleActive = false;
        _activated = false;
        HideTip();
      }
    }

    private void ActivateWhenReadyToSedate() {
      if (_enemyPack.ActivePack == null || _activated) {
        return;
      }

      foreach (IGameMonster gameMonster in _enemyPack.ActivePack) {
        var monsterController = gameMonster as MinionController;
        // Skips pack members that are not minions or whose entity is gone, since the quest mark is
        // read from the entity.
        if (monsterController == null || monsterController.MinionEntity.IsDestroyedOrNull()) {
          continue;
        }

        GameEntity monster = monsterController.MinionEntity;

        if (monster.hasQuestMark && monster.QuestMark == EntityQuestMark.SedateAnimal) {
          Tip.Show(FadeTime);
          _activated = true;
          return;
        }
      }
    }

    private void HideTip() {
      Tip.gameObject.SetActive(false);
    }

    private void OnDefeated() {
      PackToDefeat.Defeated -= OnDefeated;
      _battle.BattleStarted -= BattleStarted;
      // Only a shown tip is faded out, and the object is deactivated once that fade ends.
      if (_activated) {
        Tip.Hide(FadeTime, () => {
          gameObject.SetActive(false);
        });
      }
    }

    private void BattleStarted() {
      _isBattleActive = true;
    }
  }
}
