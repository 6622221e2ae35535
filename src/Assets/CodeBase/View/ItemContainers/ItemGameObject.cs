/*
 * Shows one inventory item as a UI element. Initialize binds the view to an Item once and
 * subscribes to Item.Changed. After that, each change either redraws the sprite, size, animation
 * and quantity, or removes the view from ItemGameCache when the item has become invalid. Update
 * also runs every frame to remove invalid items, drive the cooldown overlay from the shared
 * cooldown state, and choose how the durability bar looks. Grid position and size use 40 units per
 * cell, and hovering shows or hides the item's info.
 */
using System;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Items.Offhands;
using Assets.CodeBase.Gameplay.Mechanics.Items.Rings;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Core.Selection;
using Assets.CodeBase.View.UI.UIControls;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.CodeBase.View.ItemContainers
{
    public class ItemGameObject : ControllerBase, IPointerEnterHandler, IPointerExitHandler
    {
        public Image imItem;
        [HideInInspector]
        public Item Item;
        public TextMeshProUGUI txtQuantity;
        public float TooltipX;
        public float TooltipY;
        public RectTransform RectTransform;
        public CDOverlayController CooldownController;
        public DurabilityBar DurabilityBar;
        public UIImageSpriteFx Animation;

        /// <summary>
        /// Because of this flag, a second Initialize, even with another item, is ignored.
        /// </summary>
        private bool _initialized;

        public void Initialize(Item item)
        {
            if (_initialized)
            {
                return;
            }

            Item = item;
            RefreshUI();
            // The handler is removed in OnDestroying. Initialize must have run before the view is
            // destroyed or updated, because those paths read Item without a null check.
            Item.Changed += ItemChanged;
            _initialized = true;
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            AnimateIfNeeded();
        }

        protected override void OnDisabled()
        {
            // The item's info is hidden when the view is disabled, even if the pointer is still on
            // it.
            Item?.HideInfo();
        }

        public void SetQuantity(int quantity)
        {
            // A quantity of 0 or 1 hides the label; 5 shows "5".
            if (quantity <= 1)
            {
                txtQuantity.gameObject.SetActive(false);
                return;
            }

            txtQuantity.gameObject.SetActive(true);
            txtQuantity.text = quantity.ToString();
        }

        public void SetParent(Transform parent)
        {
            RectTransform.SetParent(parent);
            RectTransform.SetUnityZAndScale();
        }

        public void SetGridPosition()
        {
            var anchorPoint = new Vector2(0, 1);
            RectTransform.anchorMin = anchorPoint;
            RectTransform.anchorMax = anchorPoint;
            RectTransform.pivot = anchorPoint;
            // Anchor and pivot sit at the top left, and y is negated so rows go downward. For
            // example, GridX 2 and GridY 3 place the item at (80, -120).
            RectTransform.anchoredPosition = new Vector2(Item.ContainerPlacement.GridX * 40, -1 * Item.ContainerPlacement.GridY * 40);
        }

        public void SetContainerPosition(RectTransform rectTransform)
        {
            var anchorPoint = new Vector2(0.5f, 0.5f);
            RectTransform.anchorMin = anchorPoint;
            RectTransform.anchorMax = anchorPoint;
            RectTransform.pivot = anchorPoint;
            SetParent(rectTransform);
            RectTransform.anchoredPosition = Vector2.zero;
        }

        public void SetRaycastTarget(bool isTarget)
        {
            imItem.raycastTarget = isTarget;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            Item?.ShowInfo();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Item?.HideInfo();
        }

        public override void Update()
        {
            DestroyInvalid();
            MonitorCdOverlay();
            RefreshDurability();
        }

        private void RefreshUI()
        {
            if (Item == null)
            {
                imItem.sprite = null;
                imItem.color = new Color(0, 0, 0, 0);
                return;
            }

            imItem.color = Color.white;
            imItem.sprite = Item.Graphics.InventoryImage;
            // For example, a placement 2 cells wide and 3 high gives a size of 80 by 120.
            RectTransform.sizeDelta = new Vector2(Item.ContainerPlacement.Width * 40, Item.ContainerPlacement.Height * 40);
            AnimateIfNeeded();
            SetQuantity(Item.Quantity);
        }

        private void AnimateIfNeeded()
        {
            if (Item == null)
            {
                return;
            }

            // Animated items loop their sprite frames. Other items stop the animation and get
            // their static inventory image back.
            if (!Item.Graphics.InventoryAnimation.IsNullOrEmpty())
            {
                Animation.LoopingSprites = Item.Graphics.InventoryAnimation;
                Animation.FPS = Item.Graphics.InventoryAnimationFPS;
                Animation.PlayOnAwake = true;
                Animation.Play();
                return;
            }

            Animation.Terminate();
            Animation.PlayOnAwake = false;
            Animation.LoopingSprites = Array.Empty<Sprite>();
            imItem.sprite = Item.Graphics.InventoryImage;
        }

        protected override void OnDestroying()
        {
            Item.Changed -= ItemChanged;
        }

        private void ItemChanged()
        {
            // An invalid item removes its view from the cache instead of being redrawn.
            if (Item.Invalid)
            {
                ItemGameCache.Destroy(Item.InstanceId);
                return;
            }

            RefreshUI();
        }

        private void DestroyInvalid()
        {
            if (!Item.Invalid)
            {
                return;
            }

            // Invalid is reset after removal, so this frame check acts only once per invalidation.
            ItemGameCache.Destroy(Item.InstanceId);
            Item.Invalid = false;
        }

        private void MonitorCdOverlay()
        {
            // Items with no cooldown skip this, and the overlay keeps whatever state it had.
            if (Item == null || Item.Cooldown <= 0)
            {
                return;
            }

            // The item held on the cursor never shows the overlay.
            if (Selected.Item == Item)
            {
                CooldownController.Reset();
                CooldownController.gameObject.SetActive(false);
                return;
            }

            // Cooldown state is looked up by PrototypeId, so all copies of one prototype share it.
            // A value above zero shows the overlay with the item's Cooldown and that value.
            var cd = Game.Cooldowns.GetCooldownState(Item.PrototypeId);

            if (cd > 0)
            {
                CooldownController.gameObject.SetActive(true);
                CooldownController.SetCooldownState(Item.Cooldown, cd);
                return;
            }

            CooldownController.Reset();
            CooldownController.gameObject.SetActive(false);
        }

        private void RefreshDurability()
        {
            if (DurabilityBar == null)
            {
                return;
            }

            // Items without ascension data never show the bar.
            if (Item?.Ascension == null)
            {
                DurabilityBar.gameObject.SetActive(false);
                return;
            }

            // Durable items show the bar only when broken or golden, and broken takes precedence.
            if (Item.Ascension.Durable)
            {
                if (Item.Ascension.Broken)
                {
                    DurabilityBar.gameObject.SetActive(true);
                    DurabilityBar.MakeBroken();
                    return;
                }

                if (Item.Ascension.Golden)
                {
                    DurabilityBar.gameObject.SetActive(true);
                    DurabilityBar.MakeGolden();
                    return;
                }

                DurabilityBar.gameObject.SetActive(false);
                return;
            }

            // Among the other items, only armor, rings, weapons and offhands show a wear bar.
            var validTypes = Item is Armor || Item is Ring || Item is Weapon || Item is Offhand;
            if (!validTypes)
            {
                DurabilityBar.gameObject.SetActive(false);
                return;
            }

            // Durability of zero or less shows an empty bar; 45 of 60 gives 0.75.
            var percentage = 0f;
            if (Item.Ascension.Durability > 0)
            {
                percentage = (float)Item.Ascension.Durability / Item.Ascension.MaxDurability;
            }

            DurabilityBar.gameObject.SetActive(true);
            DurabilityBar.SetRarity(Item.ItemRarity);
            DurabilityBar.Value = percentage;
        }
    }
}
