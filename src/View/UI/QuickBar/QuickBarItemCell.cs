/*
 * Shows one item quick slot of the inventory and lets the player use, pick up, drop or swap items
 * on it. The item is not cached in the cell: it lives in the progress data's ItemQuickSlots array
 * at this cell's index, and the Item setter writes that slot, moves the Changed subscription and
 * redraws icon, quantity and frame. InitItemCell sets the index the setter writes to, so it comes
 * before other use. Hotkeys go through ActivateItem, clicks exchange items with Selected.Item, and
 * Changed events from the held item come back through OnChanged.
 */
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Data.Services;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Core.Selection;
using Assets.CodeBase.View.ItemContainers;
using Common.Extensions;
using Data.Services;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using View.Controllers.Items;
using Zenject;
using Selected = Assets.CodeBase.View.Core.Selection.Selected;

namespace View.UI.QuickBar
{
    public class QuickBarItemCell : QuickBarCell, IPointerEnterHandler, IPointerExitHandler
    {
        public TextMeshProUGUI QuantityText;
        /// <summary>
        /// Index into ItemQuickSlots; a negative value makes the Item getter return null.
        /// </summary>
        private int _itemCellIndex;
        private Inventory _inventory;
        private Assets.CodeBase.Data.Inventory.InventoryData _inventoryData;
        
        [Inject]
        void Construct(IProgressService progressService, Inventory inventory)
        {
            _inventory = inventory;
            _inventoryData = progressService.Progress.InventoryData;
        }

        public Item Item
        {
            get => _itemCellIndex >= 0 ? _inventoryData?.ItemQuickSlots[_itemCellIndex] : null;
            set
            {
                // The handler is removed from the item still in the slot before it is overwritten,
                // so a replaced item no longer calls OnChanged here, and assigning the same item
                // again never leaves two subscriptions.
                if (Item is not null)
                {
                    Item.Changed -= OnChanged;
                }

                QuantityText.gameObject.SetActive(false);
                CDOverlay?.Reset();
                CellContent.SetActive(value != null);
                _inventoryData.ItemQuickSlots[_itemCellIndex] = value;
                Refresh();

                if (value == null)
                {
                    return;
                }
                // Item now reads value back from the slot just written, so the subscription goes
                // to the new item.
                Item.Changed += OnChanged;
                ImIcon.sprite = value.Graphics.InventoryImage;
                UpdateQuantity();
            }
        }

        public bool HasItem => Item is not null;

        /// <summary>
        /// Passing no item reassigns what the slot already holds, which rebinds the Changed handler
        /// and redraws the icon for an item already stored at that index.
        /// </summary>
        public void InitItemCell(int index, Item item = null)
        {
            _itemCellIndex = index;
            Item = item ?? Item;
        }

        private void OnDestroy()
        {
            if (Item is not null)
            {
                Item.Changed -= OnChanged;
            }
        }

        private void ActivateItem(bool when)
        {
            if (!when)
            {
                return;
            }
            
            // The result of PerformAction replaces the slot content; a null result empties the
            // cell.
            Item = Item.PerformAction();
            
            if (Item != null && Item is not StackableItem)
            {
                ItemGameCache.Destroy(Item.InstanceId);
            }
        }
        
        private void UpdateQuantity()
        {
            // Quantity shows only for stacks of two or more: a stack of 1 or a non-stackable item
            // hides the text.
            if (Item is not StackableItem item || item.Quantity < 2)
            {
                QuantityText.gameObject.SetActive(false);
                return;
            }

            QuantityText.gameObject.SetActive(true);
            QuantityText.text = item.Quantity.ToString();
        }

        private void Refresh()
        {
            BackFrameFilled.gameObject.SetActive(HasItem);
            
            if (HotKeyText != null)
            {
                HotKeyText.color = HasItem ? TextColorFilled : TextColorEmpty;
            }
        }

        protected override ICooldownable Cooldownable => Item;

        protected override void OnHotKeyPressed() => ActivateItem(HasItem);

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (Item != null)
            {
                Tooltips.Show(Item, true, GetComponent<RectTransform>());
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Tooltips.Hide();
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            if (ActionsBlocked())
            {
                return;
            }
            
            if(Selected.Item != null)
            {
                // Same prototype on both sides: the cell's stack takes in the carried one, and
                // whatever Add returns becomes the carried item.
                if (Item is StackableItem stackableItem && Selected.Item is StackableItem selectedStackableItem && stackableItem.PrototypeId == Selected.Item.PrototypeId)
                {
                    Selected.Item = stackableItem.Add(selectedStackableItem);
                }
                else
                {
                    // Selected.Item takes the cell's item before the slot is overwritten, because
                    // Item reads the slot; the cell's item, possibly null, becomes the carried
                    // one.
                    Item old = Selected.Item;
                    Selected.Item = Item;

                    if (_inventory.State != Inventory.StateType.Hidden)
                        _inventory.MatchInventoryStateToSelected();
                    
                    Item = old;
                    old.MarkInvalid();
                }
                // The sound is chosen from whatever is carried after the merge or swap.
                _inventory.PlayItemTakePutSound(Selected.Item);
            }
            else if(Item != null)
            {
                switch (eventData.button)
                {
                    // Only the left button picks the item up, emptying the slot; other buttons do
                    // nothing.
                    case PointerEventData.InputButton.Left:
                        Selected.Item = Item;
                        if (_inventory.State != Inventory.StateType.Hidden)
                            _inventory.MatchInventoryStateToSelected();
                        Item = null;
                        _inventory.PlayItemTakePutSound(Selected.Item);
                        break;
                }
            }
        }

        private void OnChanged()
        {
            // The Changed handler can outlive the cell's GameObject, so a destroyed cell ignores
            // the event.
            if (this.IsDestroyedOrNull())
            {
                return;
            }
            
            // A targeting item marked invalid is cleared from the slot; the setter also drops its
            // subscription.
            if (Item is TargetingItem { Invalid: true })
            {
                Item = null;
            }
            UpdateQuantity();
            Refresh();
        }
    }
}
