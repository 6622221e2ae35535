/*
 * Shows a constrained inventory's slots, moves one item from the player's inventory into them, and
 * reports the result. Show copies the payload items into a local list and creates or reuses one
 * entry per allowed slot; slots appear locked when the container already held items. Put asks the
 * domain whether the item fits, returns any pushed-out item to the inventory, removes and destroys
 * the placed one, refreshes the slots and raises Changed. It then locks every slot and requests
 * closing once the first slot's lock animation finishes. Cancel drops stored items on the ground
 * and closes, and Close clears the caller's callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Controllers.Locations;
using static Assets.CodeBase.Common.Game;
using Data.Services;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.View.Core.Selection;
using Selected = Assets.CodeBase.View.Core.Selection.Selected;
using Assets.CodeBase.View.ItemContainers;

namespace View.Controllers.Items.Trade
{
    public class ConstrainedInventoryView : MonoBehaviour
    {
        public ConstrainedItemEntry EntryPrefab;
        public Transform EntriesContainer;
        public Button CloseButton;
        public ViewClickWatcher ContainerClickWatcher;
        public RectTransform ItemsContainer;
        public Button Apply, Cancel;

        public Action<Item> OnItemClickAction;
        public Action OnCloseClick;
        public Action<List<Item>> Changed;
        private readonly List<ConstrainedItemEntry> _entries = new();
        private readonly List<Item> _items = new();
        private Inventory _inventory;
        private IConstrainedInventoryDomain _domain;
        private ConstrainedInventoryPayload _payload;
        private bool _blockedItem;

        [Inject]
        public void Construct(GameplayStateMachine stateMachine, Inventory inventory, IConstrainedInventoryDomain domain, IProgressService progress,
            LocationContainer location)
        {
            _inventory = inventory;
            _domain = domain;
        }

        private void Awake()
        {
            CloseButton.onClick.AddListener(DispatchCloseClick);
            Cancel.onClick.AddListener(DispatchCancelClick);
            // Apply and the close button only request closing through OnCloseClick; Cancel also
            // drops the stored items first.
            Apply.onClick.AddListener(DispatchCloseClick);

            ContainerClickWatcher.PointerOnClick = OnEmptyAreaClicked;
        }

        public void Show(ConstrainedInventoryPayload payload)
        {
            _payload = payload;
            // Any items in the payload mark the container as already filled, which locks the slots
            // and shows those items. With an empty payload the slots appear empty and unlocked.
            _blockedItem = payload.Items.Any();
            _items.Clear();
            _items.AddRange(payload.Items);
            // Entries are created first so UpdateEntries has at least one per allowed slot.
            CheckEnoughEntry(payload);
            UpdateEntries(payload);

            gameObject.SetActive(true);
        }

        private void UpdateEntries(ConstrainedInventoryPayload payload)
        {
            for (int index = 0; index < _entries.Count; index++)
            {
                Item currentItem = null;

                if (_blockedItem)
                {
                    currentItem = payload.Items.Count > index ? payload.Items[index] : null;
                }

                _entries[index].ConstrainedIcons.Set(_payload.Types);
                _entries[index].LockAnimate.Locked = _blockedItem;
                // Entries past MaxCount are kept but hidden, so a later payload with a smaller
                // limit reuses the first ones.
                _entries[index].gameObject.SetActive(index < _payload.MaxCount);
                _entries[index].Set(currentItem);
                // currentItem is declared inside the loop body, so each closure keeps its own
                // item.
                _entries[index].ClickAction = v => OnItemClick(currentItem, v);
            }
        }

        private void CheckEnoughEntry(ConstrainedInventoryPayload payload)
        {
            // Entries are never destroyed. With 3 entries and MaxCount 5 this creates 2; when
            // enough already exist the count is zero or negative and the loop does nothing.
            int needToCreate = payload.MaxCount - _entries.Count;

            for (int i = 0; i < needToCreate; i++)
            {
                ConstrainedItemEntry entry = Instantiate(EntryPrefab, EntriesContainer);

                // Placeholder handler; UpdateEntries assigns the real one right after.
                entry.ClickAction = v => OnItemClick(null, v);
                _entries.Add(entry);
            }
        }

        public void Close()
        {
            gameObject.SetActive(false);

            OnItemClickAction = null;
            OnCloseClick = null;
            Changed = null;
        }

        public void Put(Item item)
        {
            // The domain works on the local copy _items, not the owner's list, which changes only
            // through Changed.
            PutResult result = _domain.Put(item, _items, _payload.MaxCount, _payload.Types, _payload.Prototypes);

            if (!result.Changed)
            {
                // A rejected item only plays the denied sound; the slots and the inventory stay as
                // they were.
                DialogImp.SpeechPlayer.Play(SoundType.Denied);
                return;
            }

            if (result.ToReturn != null)
            {
                // The pushed-out item goes back to the player's inventory before the placed item
                // is removed from it and its cached object is destroyed.
                _inventory.AddItemNoEquip(result.ToReturn);
            }

            _inventory.Generic.RemoveItem(item, withGameObject: false);
            Selected.Item = null;
            ItemGameCache.Destroy(item);
            List<Item> items = result.NewItems.ToList();
            UpdateItems(items);
            Changed?.Invoke(items);
            // After one successful put, all slots lock and closing waits for the first entry's
            // lock animation. This needs at least one entry, since First throws on an empty list.
            DispatchApplyClick();
        }

        private void DispatchApplyClick()
        {
            _entries.First().LockAnimate.Finished += DispatchCloseEvent;

            foreach (ConstrainedItemEntry constrainedItemEntry in _entries)
            {
                constrainedItemEntry.LockAnimate.Lock();
            }
        }

        private void DispatchCloseEvent()
        {
            // Unsubscribing keeps a later put from triggering this handler twice.
            _entries.First().LockAnimate.Finished -= DispatchCloseEvent;
            DispatchCloseClick();
        }

        private void DispatchCancelClick()
        {
            // With no items in the slots, Cancel neither drops anything nor closes.
            if (!_items.Any())
                return;

            UpdateItems(new List<Item>());
            _blockedItem = false;
            _payload.ConstrainedInventory.DropItems();
            DispatchCloseClick();
        }

        private void DispatchCloseClick()
        {
            OnCloseClick?.Invoke();
        }

        private void OnEmptyAreaClicked(PointerEventData eventData)
        {
            // Only clicks whose screen position falls inside ItemsContainer's screen rect count,
            // and they report a null item.
            bool hit = ItemsContainer.ToScreenRect().Contains(eventData.position);

            if (hit)
            {
                OnItemClickAction?.Invoke(null);
            }
        }

        private void UpdateItems(List<Item> items)
        {
            _items.Clear();
            _items.AddRange(items);
            UpdateUi(items);
        }

        private void UpdateUi(List<Item> items)
        {
            for (int index = 0; index < _entries.Count; index++)
            {
                // Unlike UpdateEntries, this ignores _blockedItem and leaves the type icons and
                // lock state untouched.
                _entries[index].gameObject.SetActive(index < _payload.MaxCount);
                Item currentItem = items.Count > index ? items[index] : null;
                _entries[index].Set(currentItem);
                _entries[index].ClickAction = v => OnItemClick(currentItem, v);
            }
        }

        private void OnItemClick(Item item, PointerEventData eventData)
        {
            // Right and middle clicks are ignored.
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                OnItemClickAction.Invoke(item);
            }
        }
    }
}
