/*
 * Tracks the gold piles in the current location and saves and restores them through the progress
 * service, which it joins on Initialize and leaves on Dispose. GroundGoldContainer piles are
 * placed in the level, and only their pickup is recorded, by id. Every other pile is saved whole,
 * with its id, amount and position, and on load it is rebuilt from a pooled instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Locations;
using Data.Services;
using Infrastructure.Identifiers;
using Infrastructure.Progress;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Loot
{
  public class GoldWatcherService : ISavedProgress, IInitializable, IDisposable
  {
    private readonly List<GoldContainerController> _droppedGold;
    private readonly List<GroundGoldContainer> _bakedGold;

    private List<string> _pickedUpBakedGoldIds;

    private readonly LocationContainer _location;
    private readonly IProgressService _progressService;

    public GoldWatcherService(LocationContainer location, IProgressService progressService)
    {
      _droppedGold = new List<GoldContainerController>();
      _pickedUpBakedGoldIds = new List<string>();
      _bakedGold = new List<GroundGoldContainer>();
      _location = location;
      _progressService = progressService;
    }

    public void Initialize() =>
      _progressService.Register(this);

    public void Dispose() =>
      _progressService.Unregister(this);

    public void Register(GoldContainerController gold)
    {
      if (gold is GroundGoldContainer bakedGold)
        _bakedGold.Add(bakedGold);
      else
        _droppedGold.Add(gold);
    }

    public void Unregister(GoldContainerController gold)
    {
      // Baked piles stay in their list, and picking one up only adds its id. UpdateProgress saves
      // that id, and LoadProgress later uses it to destroy the pile.
      if (gold is GroundGoldContainer bakedGold)
        _pickedUpBakedGoldIds.Add(bakedGold.GetComponent<UniqueId>().Id);
      else
        _droppedGold.Remove(gold);
    }

    public void LoadProgress(ProgressData progress)
    {
      DungeonState state = progress.DungeonData.GetDungeonState(_location.LocationName);

      // Each saved dropped pile is rebuilt from a pooled instance with its saved id, amount and
      // position.
      foreach (GoldLootData goldLoot in state.GoldLoots)
        InitializeDroppedGold(EnemyPackController.GoldLootContainerPool.Get(), goldLoot);

      _pickedUpBakedGoldIds = state.PickedUpBakedGoldIds.ToList();

      foreach (GroundGoldContainer bakedGold in _bakedGold)
      {
        // Baked piles registered so far whose ids were recorded as picked up are destroyed, so
        // collected level gold does not reappear.
        if (_pickedUpBakedGoldIds.Contains(bakedGold.GetComponent<UniqueId>().Id))
          UnityEngine.Object.Destroy(bakedGold.gameObject);
      }
    }

    private static void InitializeDroppedGold(GoldContainerController loot, GoldLootData goldLoot)
    {
      loot.UniqueId.Id = goldLoot.Id;
      loot.transform.SetUnityZAndScale();
      loot.transform.Scale(2);
      loot.PositionOnGround(goldLoot.Position.AsUnityVector());
      loot.Set(new LootContainer(goldLoot.Gold));
      loot.ImageFx.Play();
    }

    public void UpdateProgress(ProgressData progress)
    {
      DungeonState state = progress.DungeonData.GetDungeonState(_location.LocationName);
        
      // Both lists are copied with ToList, so later changes to this service's lists do not alter
      // the saved state.
      state.GoldLoots = _droppedGold.Select(goldController => 
        new GoldLootData(goldController.UniqueId.Id, goldController.GoldAmount, goldController.transform.position.AsVectorData())).ToList();
        
      state.PickedUpBakedGoldIds = _pickedUpBakedGoldIds.ToList();
    }
  }
}
