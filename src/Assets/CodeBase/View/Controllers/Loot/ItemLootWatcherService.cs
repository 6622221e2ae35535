/*
 * Tracks the item-loot containers in the current location and saves them per location in
 * DungeonState. Scene-placed GroundItemLootContainers are treated as baked. Baked loot is kept in
 * scene and identified by UniqueId. The service saves the ids of ones that were picked up and the
 * contents of ones that remain. Any other loot is dynamic: it is fully serialised with its
 * position, and on load it is rebuilt from a pooled controller. Initialize registers the service
 * with the progress service, which then calls LoadProgress and UpdateProgress.
 */
using System.Collections.Generic;
using System.Linq;
using Infrastructure.Identifiers;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.StaticData;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Locations;
using Data.Services;
using Infrastructure.Progress;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Loot
{
    public class ItemLootWatcherService : IInitializable, ISavedProgress, ISavedProgressReader
    {
        private readonly LocationContainer _location;
        private readonly IProgressService _progressService;
        private readonly List<ItemLootContainerController> _dynamicLoot;
        private readonly List<ItemLootContainerController> _bakedLoot;
        /// <summary>
        /// This list is not readonly because LoadProgress replaces it with the saved list.
        /// </summary>
        private List<string> _pickedUpBakedLootIds;

        public ItemLootWatcherService(LocationContainer location, IProgressService progressService)
        {
            _dynamicLoot = new();
            _bakedLoot = new();
            _pickedUpBakedLootIds = new();

            _location = location;
            _progressService = progressService;
        }

        public void Initialize() =>
            _progressService.Register(this);

        public void RegisterAppears(ItemLootContainerController loot)
        {
            // The runtime type alone decides the category. A GroundItemLootContainer is always
            // baked.
            if (loot is GroundItemLootContainer)
                _bakedLoot.Add(loot);
            else
                _dynamicLoot.Add(loot);
        }

        public void RegisterDisappears(ItemLootContainerController loot)
        {
            // A destroyed baked container stays in _bakedLoot. Unity's overloaded null check
            // filters it out later in UpdateProgress.
            if (loot is GroundItemLootContainer)
                _pickedUpBakedLootIds.Add(loot.GetComponent<UniqueId>().Id);
            else
                _dynamicLoot.Remove(loot);
        }

        public void LoadProgress(ProgressData progress)
        {
            DungeonState dungeonState = progress.DungeonData.GetDungeonState(_location.LocationName);

            // Every saved dynamic loot gets a controller from the enemy pack's pool, restored with
            // its saved id and state.
            foreach (ItemLootData dynamicLoot in dungeonState.ItemLoots)
                InitializeDroppedItemLoot(EnemyPackController.ItemLootContainerPool.Get(), dynamicLoot);

            // The saved ids are copied into a new list, so later additions do not change
            // DungeonState until the next save.
            _pickedUpBakedLootIds = dungeonState.PickedUpBakedItemLootIds.ToList();

            foreach (ItemLootContainerController itemLoot in _bakedLoot)
            {
                string id = itemLoot.GetComponent<UniqueId>().Id;

                // A picked-up baked container is removed from the scene unless it stays when
                // emptied. A container that stays is instead restored from its saved record below.
                if (!itemLoot.StaysWhenEmptied && _pickedUpBakedLootIds.Contains(id))
                {
                    Object.Destroy(itemLoot.gameObject);
                }
                else
                {
                    // Only containers that have a saved record get their contents, lock, opened
                    // flag and key overwritten. Without a record, they keep the loot they already
                    // have.
                    var data = dungeonState.BakedItemLoot.Find(data => data.Id == id);

                    if (data != null)
                    {
                        LootContainer lootContainer = new(data.Items, data.Gold);

                        itemLoot.Set(lootContainer);
                        itemLoot.Locked = data.Locked;
                        itemLoot.OpenedOnce = data.IsAlreadyOpened;
                        itemLoot.Key = data.Key;

                        // An opened container that is still unlocked shows the last frame of its
                        // open effect, so it looks open without replaying the animation.
                        if (!itemLoot.Locked && data.IsAlreadyOpened)
                            if(itemLoot.OpenFx)
                                itemLoot.OpenFx.SetLastFrame();
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors Drop, but uses the saved id and saved position. Positioning uses the default
        /// autoLayer, so the sorting layer is recomputed against the hero.
        /// </summary>
        private static void InitializeDroppedItemLoot(ItemLootContainerController lc, ItemLootData loot)
        {
            lc.UniqueId.Id = loot.Id;
            lc.transform.SetUnityZAndScale();
            lc.transform.Scale(2f);
            lc.PositionOnGround(loot.Position.AsUnityVector());
            lc.Set(new LootContainer(loot.Items, loot.Gold));
            lc.Locked = loot.Locked;
            lc.OpenedOnce = loot.IsAlreadyOpened;
            lc.Key = loot.Key;
            lc.ImageFx.Play();
        }

        /// <summary>
        /// Each save replaces the location's three loot collections with fresh copies of the
        /// current state.
        /// </summary>
        public void UpdateProgress(ProgressData progress)
        {
            DungeonState dungeonState = progress.DungeonData.GetDungeonState(_location.LocationName);

            dungeonState.ItemLoots = _dynamicLoot
                .Select(dynamicLoot => new ItemLootData(
                    dynamicLoot.UniqueId.Id,
                    dynamicLoot.Items.ToList(),
                    dynamicLoot.Gold,
                    dynamicLoot.transform.position.AsVectorData(),
                    dynamicLoot.Locked,
                    dynamicLoot.OpenedOnce,
                    dynamicLoot.Key))
                .ToList();

            dungeonState.PickedUpBakedItemLootIds = _pickedUpBakedLootIds.ToList();

            // Baked containers that are destroyed are skipped. So are empty ones that do not stay
            // when emptied. Only dynamic entries carry a position, because baked loot keeps its
            // position from the scene.
            dungeonState.BakedItemLoot = _bakedLoot
                .Where(loot => loot != null)
                .Where(loot => loot.StaysWhenEmptied || loot.Items.Count > 0 || loot.Gold > 0)
                .Select(loot => new ItemLootData(
                    loot.GetComponent<UniqueId>().Id,
                    loot.Items.ToList(),
                    loot.Gold,
                    loot.Locked,
                    loot.OpenedOnce,
                    loot.Key))
                .ToList();
        }
    }
}
