/*
 * Implements a world object holding a small saved list of items, optionally limited by count, item
 * type and prototype. Open enters the constrained-container gameplay state with a payload carrying
 * the current items, the limits and a callback. That callback replaces the list, raises
 * ItemPutFirstTime at most once, and fires Changed. DropItems spills the held items onto the
 * ground as a pooled loot container. The list and the first-time flag are saved per location under
 * this object's UniqueId. ConstrainedInventoryDomain decides whether an item fits and, when the
 * list is full, which item is pushed out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Gameplay.Mechanics.Folders;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Infrastructure.States.GameplayStates;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.CodeBase.View.Controllers.Locations;
using CodeBase.Data;
using Infrastructure.Identifiers;
using Infrastructure.Progress;
using UnityEngine;
using UnityEngine.Events;
using Zenject;
using Data.Services;
using Mechanics;

namespace View.Controllers.Items.Trade
{
    [RequireComponent(typeof(UniqueId))]
    public class ConstrainedInventory : MonoBehaviour, ISavedProgress, ISavedProgressReader
    {
        public int MaxCount = 1;
        private UniqueId _uniqueId;

        public ChangedEvent Changed;
        public UnityEvent ItemPutFirstTime;
        public List<ItemType> Types;
        public List<ItemPrototypeId> Prototypes;

        private List<Item> _items;
        private GameplayStateMachine _stateMachine;
        private IProgressService _progress;
        private LocationContainer _location;
        private bool _firstTimeItemPutNotified;

        private bool ValidateMaxCount(int x) => x > 0;

        public List<Item> Items => _items;

        private void Awake()
        {
            // The ??= keeps an event or list that is already present instead of replacing it.
            Changed ??= new ChangedEvent();
            _items ??= new List<Item>();
            _uniqueId = GetComponent<UniqueId>();
        }

        [Inject]
        public void Construct(GameplayStateMachine stateMachine, Inventory inventory,
            IConstrainedInventoryDomain domain,
            IProgressService progress,
            LocationContainer location)
        {
            _stateMachine = stateMachine;
            _progress = progress;
            _location = location;

            // Registers with the progress service as both a saver and a reader of progress data.
            _progress.Register(this);
        }

        public void Open() =>
            _stateMachine.Enter<ConstrainedContainerState, ConstrainedInventoryPayload>(new ConstrainedInventoryPayload
            {
                Items = _items,
                MaxCount = MaxCount,
                Types = Types,
                Prototypes = Prototypes,
                ChangedCallback = (items) =>
                {
                    // ToList gives this component its own list rather than holding the caller's
                    // sequence.
                    _items = items.ToList();
                    NotifyFirstItemPutFirstTime();
                    Changed?.Invoke(_items);
                },
                ConstrainedInventory = this
            });

        public void DropItems()
        {
            // The container gets a copy, so the Clear at the end does not empty it.
            LootContainer loot = new LootContainer(_items.ToList());

            // The container comes from a shared static pool, is scaled by 2, and is placed 0.75 to
            // the right of and 0.4 above this object.
            ItemLootContainerController lootItem = EnemyPackController.ItemLootContainerPool.Get();
            lootItem.transform.SetUnityZAndScale();
            lootItem.transform.Scale(2);
            lootItem.PositionOnGround(new Vector2(transform.position.x + 0.75f, transform.position.y + 0.4f));
            lootItem.Set(loot);
            lootItem.ImageFx.Play();
            _items.Clear();
        }

        /// <summary>
        /// The flag is saved with progress, so the event fires only for the first put ever, not
        /// once per session.
        /// </summary>
        private void NotifyFirstItemPutFirstTime()
        {
            if (!_firstTimeItemPutNotified)
            {
                ItemPutFirstTime?.Invoke();
                _firstTimeItemPutNotified = true;
            }
        }

        public void LoadProgress(ProgressData progress)
        {
            DungeonState dungeonState = progress.DungeonData.GetDungeonState(_location.LocationName);

            // Creates the per-location dictionary, then this object's entry keyed by UniqueId, if
            // either is missing. The same steps run in UpdateProgress so both methods work on a
            // fresh save.
            dungeonState.ConstrainedInventories ??= new Dictionary<string, ConstrainedInventoryData>();

            if (!dungeonState.ConstrainedInventories.TryGetValue(_uniqueId.Id, out ConstrainedInventoryData inventoryData))
                dungeonState.ConstrainedInventories[_uniqueId.Id] = inventoryData = new ConstrainedInventoryData();

            // _items now shares the list object held in progress data, so in-place changes such as
            // DropItems' Clear also change the saved data until Open's callback replaces _items.
            _items = inventoryData.Items;
            _firstTimeItemPutNotified = inventoryData.FirstTimeItemPutNotified;
        }

        public void UpdateProgress(ProgressData progress)
        {
            DungeonState dungeonState = progress.DungeonData.GetDungeonState(_location.LocationName);

            dungeonState.ConstrainedInventories ??= new Dictionary<string, ConstrainedInventoryData>();

            if (!dungeonState.ConstrainedInventories.TryGetValue(_uniqueId.Id, out ConstrainedInventoryData inventoryData))
                dungeonState.ConstrainedInventories[_uniqueId.Id] = inventoryData = new ConstrainedInventoryData();

            // Saves a copy, so in-place changes after this call do not reach the saved data until
            // the next save.
            inventoryData.Items = _items.ToList();
            inventoryData.FirstTimeItemPutNotified = _firstTimeItemPutNotified;
        }

        [Serializable]
        public class ChangedEvent : UnityEvent<IEnumerable<Item>>
        {
        }
    }

    public class ConstrainedInventoryDomain : IConstrainedInventoryDomain
    {
        /// <summary>
        /// An empty type or prototype list means no restriction of that kind. A rejected item
        /// returns the unchanged list with Changed false. When the count equals maxCount, the first
        /// (oldest) item is pushed out and returned and the new item is appended: for example,
        /// maxCount 2 and [A, B] with C put gives [B, C] and returns A.
        /// </summary>
        public PutResult Put(Item item, List<Item> to, int maxCount, List<ItemType> validTypes, List<ItemPrototypeId> validPrototypes)
        {
            if (validTypes.Count > 0)
            {
                if (!validTypes.Contains(item.ItemType))
                {
                    return new PutResult(to, null, false);
                }
            }

            if (validPrototypes.Count > 0)
            {
                if (!validPrototypes.Contains((ItemPrototypeId)item.PrototypeId))
                {
                    return new PutResult(to, null, false);
                }
            }

            if (to.Count == maxCount)
                return new PutResult(new List<Item>(to.Skip(1)) { item }, to.First());

            return new PutResult(new List<Item>(to) { item }, null);
        }
    }

    /// <summary>
    /// Result of a put: the new item sequence, whether the put was accepted (true unless passed
    /// false), and the item pushed out, or null when none was.
    /// </summary>
    public struct PutResult
    {
        public readonly IEnumerable<Item> NewItems;
        public readonly bool Changed;
        public readonly Item ToReturn;

        public PutResult(IEnumerable<Item> newItems, Item toReturn, bool changed = true)
        {
            NewItems = newItems;
            ToReturn = toReturn;
            Changed = changed;
        }
    }
}
