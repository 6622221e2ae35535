/*
 * Turns the hostile actors of a stage dialog into an ordinary enemy pack spawn once that dialog's
 * battle has started and is not yet defeated. In Start it takes a snapshot of each hostile actor:
 * monster type, position, loot and gold overrides, death-effect flag and render order. Respawn
 * then loads PackSpawn with those monster types, puts a position marker at each saved position and
 * activates it. When a battle starts, the saved overrides are copied onto the spawned monsters by
 * index. When the pack is defeated, the dialog battle id is recorded as defeated. The snapshot is
 * saved per dungeon scene under this spawn point's unique id, and loading it calls Respawn again.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Gameplay.Managers.Loot;
using Infrastructure.Identifiers;
using UnityEngine;
using Zenject;

namespace View.Controllers.StageDialogs
{
  public class EnemyPackFromDialog : SpawnPoint
  {
    public DialogActorController[] HostileActors;
    public StageDialogController StageDialog;
    public GameObject DialogContainerToDeactivate;

    public PackSpawn PackSpawn;

    private LocationContainer _location;

    private Battle _battle;
    private EnemyPackController _enemyPack;
    private string _dialogBattleId;
    private string _packSpawnBattleId;
    private Transform _spotPositionMarkerPrefab;
    private List<PreservedHostileActor> _preservedHostileActors;
    private IItemStatsGenerator _itemStatsGenerator;

    [Inject]
    private void Construct(
      LocationContainer location,
      Battle battle,
      EnemyPackController enemyPack,
      IItemStatsGenerator itemStatsGenerator
    )
    {
      _location = location;
      _battle = battle;
      _enemyPack = enemyPack;
      _itemStatsGenerator = itemStatsGenerator;
    }

    protected override void OnAwake()
    {
      base.OnAwake();

      // Both battle ids are read from UniqueId components. PackSpawn stays inactive until
      // ActivatePackWithActorPositions activates it.
      _dialogBattleId = StageDialog.GetComponent<UniqueId>().Id;
      _packSpawnBattleId = PackSpawn.GetComponent<UniqueId>().Id;
      PackSpawn.SafeDeactivateGameObject();
    }

    protected override void OnStart()
    {
      base.OnStart();

      _location.RegisterSpawnPoint(this);

      // Records are in the same order as HostileActors. CopyOverridesFromActors depends on that
      // order to pair record i with ActivePack[i].
      _preservedHostileActors = HostileActors.Select(x =>
        new PreservedHostileActor
        {
          MonsterTypeId = x.GetComponent<SingleMonster>().MonsterTypeId,
          Position = x.transform.position,
          OverrideLoot = x.OverrideLoot,
          ActorLoot = x.ActorLoot,
          OverrideGold = x.OverrideGold,
          ActorGoldDrop = x.ActorGoldDrop,
          NoDeathFx = x.NoDeathFx,

          RendererOrder = x.MinionController.Graphics.RendererOrder,
          SortingLayer = x.MinionController.Graphics.SortingLayer
        }
      ).ToList();
    }

    public override void Respawn()
    {
      // Nothing is respawned if the dialog battle was already won, or if it was never started from
      // the dialog.
      if (Player.GameData.Battles.IsDefeated(_dialogBattleId) ||
          !Player.GameData.Battles.HasStartedFromDialog(_dialogBattleId))
        return;

      DialogContainerToDeactivate.SetActive(false);

      // Marks the spawn unique and takes its monster list and battle theme from the snapshot and
      // the dialog, replacing whatever PackSpawn held.
      PackSpawn.Unique = true;
      PackSpawn.Monsters = _preservedHostileActors.Select(x => x.MonsterTypeId).ToArray();
      PackSpawn.CustomTheme = StageDialog.CustomBattleTheme;

      SafeSubscribeBattleStart();
      ActivatePackWithActorPositions();
      SafeSubscribePackDefeated();
    }

    private void ActivatePackWithActorPositions()
    {
      // Creates one marker per preserved actor, parented under PackSpawn, so SpotPositions has the
      // same count and order as Monsters.
      Transform positionMarkerPrefab =
        Resources.Load<Transform>("Gameplay/Dungeons/Common/spotPosition");

      PackSpawn.SpotPositions = _preservedHostileActors.Select(x =>
          Instantiate(positionMarkerPrefab, x.Position, Quaternion.identity, PackSpawn.transform))
        .ToArray();

      PackSpawn.ActivateGameObject();
    }

    private void CopyOverridesFromActors()
    {
      // BattleStarted fires for every battle. Only a battle whose active id is this dialog's or
      // this pack spawn's gets the overrides.
      if (_enemyPack.ActiveBattleId != _dialogBattleId &&
          _enemyPack.ActiveBattleId != _packSpawnBattleId)
        return;

      // Indexes both the preserved list and ActivePack up to HostileActors.Length. This assumes
      // both hold at least that many entries, in matching order, including after LoadProgress
      // replaces the list.
      for (int i = 0; i < HostileActors.Length; i++)
      {
        PreservedHostileActor actor = _preservedHostileActors[i];

        IGameMonster gameMonster = _enemyPack.ActivePack[i];
        gameMonster.Graphics.RendererOrder = actor.RendererOrder;
        gameMonster.Graphics.SortingLayer = actor.SortingLayer;

        Monster monster = gameMonster.Monster;

        // Loot is generated again from the saved prototype ids on every qualifying battle start;
        // rolled items are not stored.
        if (actor.OverrideLoot)
          monster.Loot = _itemStatsGenerator.GenerateAndRoll(actor.ActorLoot);

        if (actor.OverrideGold)
          monster.GoldReward = actor.ActorGoldDrop;

        // NoDeathFx is copied whatever its value, unlike loot and gold, which are copied only when
        // their override flag is set.
        monster.NoDeathFx = actor.NoDeathFx;
      }
    }

    private void Defeated()
    {
      if (_enemyPack.ActiveBattleId != _dialogBattleId &&
          _enemyPack.ActiveBattleId != _packSpawnBattleId)
        return;

      // Unsubscribes before recording. Once the dialog battle id is marked defeated, Respawn and
      // UpdateProgress treat this pack as finished.
      PackSpawn.Defeated -= Defeated;
      Player.GameData.Battles.AddDefeated(_dialogBattleId);
    }

    private void SafeSubscribeBattleStart()
    {
      // Removing before adding keeps a single subscription even when Respawn runs more than once.
      _battle.BattleStarted -= CopyOverridesFromActors;
      _battle.BattleStarted += CopyOverridesFromActors;
    }

    private void SafeSubscribePackDefeated()
    {
      PackSpawn.Defeated -= Defeated;
      PackSpawn.Defeated += Defeated;
    }

    /// <summary>
    /// Undoes both event subscriptions and the location registration made in Start and Respawn.
    /// </summary>
    public override void CleanUp()
    {
      PackSpawn.Defeated -= Defeated;
      _battle.BattleStarted -= CopyOverridesFromActors;
      _location.UnregisterSpawnPoint(this);

      base.CleanUp();
    }

    public override void UpdateProgress(ProgressData progress)
    {
      base.UpdateProgress(progress);

      // Entries are keyed by this spawn point's own UniqueId, not by the dialog battle id.
      Dictionary<string, List<PreservedHostileActor>> enemyPacks =
        progress.DungeonData.GetDungeonState(gameObject.scene.name).ActiveEnemyPacksFromDialog;

      if (Player.GameData.Battles.IsDefeated(_dialogBattleId))
      {
        // A defeated pack's entry is dropped so a later load does not restore it.
        if (enemyPacks.ContainsKey(UniqueId.Id))
          enemyPacks.Remove(UniqueId.Id);

        return;
      }

      // If the battle has not started from the dialog, nothing is written and any existing entry
      // stays unchanged.
      if (!Player.GameData.Battles.HasStartedFromDialog(_dialogBattleId))
        return;

      // Stores the list itself, so later changes to _preservedHostileActors show up in the saved
      // data.
      enemyPacks[UniqueId.Id] = _preservedHostileActors;
    }

    public override void LoadProgress(ProgressData progress)
    {
      Dictionary<string, List<PreservedHostileActor>> enemyPacks =
        progress.DungeonData.GetDungeonState(gameObject.scene.name).ActiveEnemyPacksFromDialog;

      // With no saved entry there is nothing to restore. Otherwise the saved snapshot replaces the
      // one taken in Start, and Respawn still checks the battle state before doing anything.
      if (!enemyPacks.TryGetValue(UniqueId.Id, out List<PreservedHostileActor> pack))
        return;

      _preservedHostileActors = pack;
      Respawn();
    }
  }
}
