/*
 * Drives one equipment slot in the UI. Zenject injects the gear controller, inventory and sound
 * service, and with AutoSubscribe the slot listens to SlotItemChanged until it is destroyed. A
 * click either puts the held Selected item into the slot, after checking type and level, or picks
 * the slot's item up. Refresh moves the cached item object into the slot's centre, toggles the
 * frame and placeholder, and then raises Refreshed.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Sound;
using Assets.CodeBase.View.Core.Selection;
using Assets.CodeBase.View.ItemContainers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using View.Controllers.Items;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Gear
{
    public class GearSlotController : ControllerBase, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Raised with this slot's type at the end of every visual refresh.
        /// </summary>
        public Action<GearSlotTypeId> Refreshed;
        
        public Image OccupiedFrame;
        public Image Placeholder;
        public GearSlotTypeId SlotTypeId;
        
        [HideInInspector]
        public GearSlot Slot;
        public RectTransform RectTransform;
        
        /// <summary>
        /// When false, no handler is added in Construct or removed in OnDestroying, and the owner
        /// must call Refresh itself.
        /// </summary>
        public bool AutoSubscribe = true;

        private GearController _gear;
        private Inventory _inventory;

        private ISoundService _soundDirector;
        private GearData GearData => GameData.GearData;
        private bool IsOccupied => Slot.Item != null;

        [Inject]
        private void Construct(GearController gear, Inventory inventory, ISoundService soundDirector)
        {
            _inventory = inventory;
            _gear = gear;
            
            if(AutoSubscribe)
                _gear.SlotItemChanged += Refresh;
            
            _soundDirector = soundDirector;
        }
        
        public void Init(GearSlot slot, GearController gear)
        {
            SlotTypeId = slot.TypeId;
            Slot = slot;
        }

        /// <summary>
        /// Does nothing if GearData already holds a slot of this type; otherwise it registers a new
        /// one and binds this controller to it.
        /// </summary>
        public override void InitForNewPlayer()
        {
            if (GearData.SlotsByType.ContainsKey(SlotTypeId))
                return;

            GearSlot newSlot = new GearSlot
            {
                TypeId = SlotTypeId
            };

            GearData.Slots.Add(newSlot);
            Slot = newSlot;
        }

        protected override void OnDestroying()
        {
            if(AutoSubscribe)
                _gear.SlotItemChanged -= Refresh;
            base.OnDestroying();
        }

        /// <summary>
        /// Dead or stunned players cannot change gear.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if(Player.IsDead || Player.State.IsStunned)
                return;
            
            if (Selected.Item != null)
            {
                // Items go only into a slot whose SlotType matches their ItemType, and only once
                // the player reaches RequiredLevel.
                if(Selected.Item.ItemType != Slot.SlotType)
                    return;
                if(Selected.Item.RequiredLevel > Player.Level)
                    return;
                
                _soundDirector.SoundUI.Play(global::Sound.GeneralSoundClip.SwapItem);
                // The item that Equip returns becomes the new selection, so a click swaps the held
                // item with the equipped one.
                Selected.Item =  _gear.Equip(Slot, Selected.Item);
                _soundDirector.SoundUI.Play(global::Sound.GeneralSoundClip.PutItem);
                _inventory.MatchInventoryStateToSelected();
            }
            else
            {
                // With nothing held, a click picks the item up, but only from an occupied slot
                // whose type allows being empty.
                if(Slot.Item == null)
                    return;

                if(!Slot.TypeId.EmptyAllowed())
                    return;

                _soundDirector.SoundUI.Play(global::Sound.GeneralSoundClip.TakeItem);
                // Slot.Item is copied into the selection and the inventory is synced before
                // RemoveItem is called on the slot.
                Selected.Item = Slot.Item;
                _inventory.MatchInventoryStateToSelected();
                _gear.RemoveItem(Slot);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
        }

        public void OnPointerExit(PointerEventData eventData)
        {
        }

        /// <summary>
        /// Ignores changes in other slots; the parameterless overload below refreshes without this
        /// filter.
        /// </summary>
        public void Refresh(SlotItemChangedArgs e)
        {
            if(e.SlotTypeId != SlotTypeId)
                return;

            if (IsOccupied)
                PlaceItemGo();

            RefreshVisualSlotOccupied();
        }

        public void Refresh()
        {
            if(IsOccupied)
                PlaceItemGo();
            
            RefreshVisualSlotOccupied();
        }

        /// <summary>
        /// Pivot and both anchors are set to the centre and the position to zero, so the item sits
        /// in the middle of the slot whatever layout it had before.
        /// </summary>
        private void PlaceItemGo()
        {
            ItemGameObject go = ItemGameCache.Get(Slot.Item);
            go.SetParent(transform);
            var pivotCenter = new Vector2(0.5f, 0.5f);
            go.RectTransform.pivot = pivotCenter;
            go.RectTransform.anchorMin = pivotCenter;
            go.RectTransform.anchorMax = pivotCenter;
            go.RectTransform.anchoredPosition = Vector2.zero;
            go.SetRaycastTarget(true);
        }
        
        /// <summary>
        /// The frame shows when the slot is occupied and the placeholder when it is empty.
        /// </summary>
        private void RefreshVisualSlotOccupied()
        {
            OccupiedFrame?.gameObject.SetActive(IsOccupied);
            Placeholder?.gameObject.SetActive(!IsOccupied);
            
            Refreshed?.Invoke(SlotTypeId);
        }
    }
}
