/*
 * Holds the player's current cursor selection in static state shared by the whole scene: a held
 * item, a targeting item, an active spell or a targeting mode. Setting any of them to a non-null
 * value clears the others, except that setting Targeting keeps Spell and sends a held item back to
 * the inventory. The held item's view is moved into SelectedContainer, and LateUpdate drags it to
 * the mouse each frame while FollowCursor is on. Construct must have run before Targeting is set
 * while an item is held, because that path uses the static inventory.
 */
using System;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Menu;
using Assets.CodeBase.View.ItemContainers;
using Mechanics.Skills;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Core.Selection
{
    public class Selected : ControllerBase
    {
        /// <summary>
        /// Raised only by the Item setter, also when it is set to null. The other three properties
        /// never raise it.
        /// </summary>
        public static event Action Changed;
        
        public RectTransform UIRoot;
        public ItemGameObject SelectedItemGo;
        public Transform SelectedContainer;
        public bool FollowCursor { get; set; } = true;
        
        private static Item _item;
        private static TargetingItem _targetingItem;
        private static ActiveSpell _spell;
        private static ITargeting _targeting;

        private MenuController _menu;
        private static global::View.Controllers.Items.Inventory _inventory;

        public static Item Item
        {
            get => _item;
            set
            {
                // Changed fires before the spell and targeting are cleared, so handlers still see
                // their old values.
                _item = value;
                Changed?.Invoke();

                // Setting null leaves the other selections and the shown item view as they are.
                if (value == null)
                {
                    return;
                }

                // Clear active spell and targeting items
                _spell = null;
                _targeting = null;
                _targetingItem = null;

                SetSelectedItemGo(_item);
            }
        }

        public static TargetingItem TargetingItem
        {
            get => _targetingItem;
            set
            {
                _targetingItem = value;

                if (value == null)
                {
                    return;
                }

                // Clear active spell and item
                _spell = null;
                _targeting = null;
                _item = null;
            }
        }

        public static ActiveSpell Spell
        {
            get => _spell;
            set
            {
                _spell = value;

                if (value == null)
                {
                    return;
                }

                // Clear item
                _targeting = null;
                _targetingItem = null;
                _item = null;
            }
        }

        public static ITargeting Targeting
        {
            get => _targeting;
            set
            {
                _targeting = value;

                if (value == null)
                {
                    return;
                }

                // Clear item
                _targetingItem = null;
                // The held item is returned through AddItemWithResidueDrop before it is forgotten.
                // _item is written directly, so Changed is not raised here.
                if (Item != null)
                {
                    _inventory.AddItemWithResidueDrop(Item);
                    _item = null;
                }
            }
        }

        [Inject]
        private void Construct(MenuController menu, global::View.Controllers.Items.Inventory inventory)
        {
            _inventory = inventory;
            _menu = menu;
        }

        public override void Update()
        {
            // Escape cancels only the targeting modes; a held item or spell stays selected.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Targeting = null;
                TargetingItem = null;
            }
        }

        private void LateUpdate()
        {
            // While an item is held, tooltips are hidden on every frame.
            if (Item != null)
            {
                if (FollowCursor)
                {
                    UpdateItemPosition();
                }

                Game.Tooltips.Hide();
            }
        }

        /// <summary>
        /// This method is static because the static Item setter calls it, so it reaches the scene
        /// object through Game.Selected rather than this.
        /// </summary>
        private static void SetSelectedItemGo(Item item)
        {
            if (item == null)
            {
                return;
            }

            Game.Selected.ShowSelected();
            
            // The view is made not to block raycasts, so pointer events reach the slots under the
            // dragged item.
            var tooltip = ItemGameCache.Get(item);
            tooltip.SetParent(Game.Selected.SelectedContainer);
            tooltip.SetRaycastTarget(false);
            
            // The centered pivot and anchors with a zero position put the item's center on the
            // container's origin, which follows the cursor.
            Vector2 anchorPoint = new Vector2(0.5f, 0.5f);
            tooltip.RectTransform.pivot = anchorPoint;
            tooltip.RectTransform.anchorMin = anchorPoint;
            tooltip.RectTransform.anchorMax = anchorPoint;
            tooltip.RectTransform.anchoredPosition = Vector2.zero;
        }

        private void UpdateItemPosition()
        {
            // The mouse position is turned into UIRoot local space through the UI camera, then
            // back into world space, and Z(-1f) is applied before the container is moved there.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(UIRoot, Input.mousePosition, Game.Camera.UICamera, out var pos);

            var world = UIRoot.TransformPoint(pos);

            SelectedContainer.position = world.Z(-1f);
        }

        public void HideSelected()
        {
            SelectedContainer.gameObject.SetActive(false);
        }

        public void ShowSelected()
        {
            SelectedContainer.gameObject.SetActive(true);
        }
    }
}
