/*
 * Lists the trader's items in one scrollable column filtered by the active tab, and reports item
 * clicks upward through OnItemClickAction. UpdateItems copies the incoming items; each tab change
 * or update refilters that copy and rebinds a pool of TradeItemEntry objects. The pool grows as
 * needed and is never shrunk; surplus entries are only hidden. A click on the empty part of the
 * item area reports null, which TradeWindow treats as selling the held item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using UnityEngine;
using UnityEngine.EventSystems;
using View.Components;
using Object = UnityEngine.Object;

namespace View.Controllers.Items.Trade
{
    public class TradeInventory : MonoBehaviour
    {
        public TradeItemEntry EntryPrefab;
        public Transform EntriesContainer;
        public TabGroup TabsGroup;
        public Action<Item> OnItemClickAction;
        public ViewClickWatcher ContainerClickWatcher;
        public RectTransform ItemsContainer;

        private readonly List<TradeItemEntry> _entries = new List<TradeItemEntry>();
        private readonly List<Item> _items = new List<Item>();

        private readonly TradeTabsFilter _filter = new TradeTabsFilter();

        private void Awake()
        {
            // Tab changes and empty-area clicks are wired once here; the item click target is set
            // later by TradeWindow.Show and cleared by Close.
            TabsGroup.OnTabChanged = RefreshListWithFilter;
            ContainerClickWatcher.PointerOnClick = OnEmptyAreaClicked;
        }

        public void UpdateItems(IEnumerable<Item> items)
        {
            // Copying the items keeps later tab switches working on this snapshot.
            _items.Clear();
            _items.AddRange(items);
            RefreshListWithFilter(TabsGroup.CurrentIndex);
        }

        public void Close()
        {
            OnItemClickAction = null;
        }

        private void RefreshListWithFilter(int index)
        {
            UpdateUi(_filter.Filter(_items, index));
        }

        private void UpdateUi(List<Item> items)
        {
            // Existing entries are reused first. With 5 entries and 3 items, 3 are rebound and 2
            // hidden. With 2 entries and 4 items, 2 are rebound and 2 new ones are instantiated.
            var count = Math.Min(items.Count, _entries.Count);
            for (var i = 0; i < count; i++)
            {
                _entries[i].gameObject.SetActive(true);
                // The item is copied into a local declared inside the loop, so each click closure
                // captures its own item and not the shared loop index.
                var currentItem = items[i];
                _entries[i].Set(currentItem);
                _entries[i].ClickAction = (v) => OnItemClick(currentItem, v);
            }

            if (_entries.Count > items.Count)
            {
                for (int i = items.Count; i < _entries.Count; i++)
                {
                    _entries[i].gameObject.SetActive(false);
                }
            }
            else
            {
                for (int i = _entries.Count; i < items.Count; i++)
                {
                    var currentItem = items[i];

                    AddItemEntry(currentItem);
                }
            }
        }

        private void OnItemClick(Item item, PointerEventData eventData)
        {
            // Only left-button clicks trigger a trade action.
            if (!IsLeftButton(eventData))
                return;

            OnItemClickAction(item);
        }

        private void AddItemEntry(Item item)
        {
            var entry = Object.Instantiate(EntryPrefab, EntriesContainer);
            entry.Set(item);
            entry.ClickAction = (v) => OnItemClick(item, v);
            _entries.Add(entry);
        }

        private static bool IsLeftButton(PointerEventData v) => 
            v.button == PointerEventData.InputButton.Left;

        private void OnEmptyAreaClicked(PointerEventData eventData)
        {
            // Reports null only when the pointer lies inside the item area's screen rectangle.
            bool contains = ItemsContainer.ToScreenRect().Contains(eventData.position);
            if (contains)
                OnItemClickAction(null);
        }
    }
}
