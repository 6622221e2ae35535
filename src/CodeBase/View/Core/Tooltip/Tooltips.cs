/*
 * Shows an item tooltip beside the item's UI cell. When a different item of that kind is equipped,
 * it also shows a tooltip for the equipped item, an icon of its slot and, for rings, a strip of
 * ring slots. Show records ActiveItem and picks positioners. Async steps then configure each
 * tooltip, let it lay out while parked at _startPosition, and place it relative to the previous
 * one. After each awaited step the code checks ActiveItem, so a later Show or a Hide stops stale
 * placement.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Items.RingTraits;
using Assets.CodeBase.Gameplay.Mechanics.Items.RingTraits.RingTraitTiers;
using Assets.CodeBase.Gameplay.Mechanics.Items.Rings;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.View.ItemContainers;
using Assets.CodeBase.View.UI.QuickBar;
using Infrastructure.InputService;
using UnityEngine;
using UnityEngine.UI;
using View.UI.QuickBar;
using Zenject;

namespace CodeBase.View.Core.Tooltip
{
  public class Tooltips : ControllerBase
  {
    public Vector2 ScreenOffset = new Vector2(36f, 20f);
    public Vector2 CompareOffset = new Vector2(10f, 20f);
    public RectTransform CompareTooltip;
    public ItemTooltip ItemTooltip;
    public TooltipRings TooltipRingsCompare;
    public RectTransform ComparedTooltip;
    public ItemTooltip ItemTooltipCompared;
    public TooltipRings TooltipRingsCompared;
    public RectTransform Slot;
    public Image SlotIcon;
    public GameObject Swap;
    
    private QuickBarController _quickBar;
    private RingSlotsViewService _ringSlotsViewService;
    private GearController _gear;
    private InputService _inputService;
    private Camera _uiCamera;
    /// <summary>
    /// Far-off parking spot where a tooltip waits while its content lays out, so it is not seen at
    /// an old position.
    /// </summary>
    private readonly Vector2 _startPosition = new Vector2(3000, 3000);
    
    public Item ActiveItem;
    private ITooltipPositioner _positioner;
    private ITooltipPositioner _horizontalPositioner;
    private HudContainer _hud;
    private readonly TooltipsHints _tooltipsHints;
    private LootController _lootController;

    /// <summary>
    /// 360 divided by the UI camera's orthographic size. A size of 5 gives 72 pixels per world
    /// unit.
    /// </summary>
    private float PreferencePixelsPerUnit => 360 / _uiCamera.orthographicSize;

    [Inject]
    public void Construct(GearController gear, InputService inputService, CameraController cameraController,
      QuickBarController quickBar, RingSlotsViewService ringSlotsViewService, HudContainer hud,
      LootController lootController)
    {
      _gear = gear;
      _quickBar = quickBar;
      _ringSlotsViewService = ringSlotsViewService;
      _inputService = inputService;
      _uiCamera = cameraController.UICamera;
      _hud = hud;
      _lootController = lootController;
    }

    public void Show(Item item, bool isQuickSlot = false, RectTransform rectTransform = null)
    {
      // With the HUD fully transparent nothing is shown, and ActiveItem keeps its previous value.
      if (_hud.HudCanvasGroup.alpha == 0)
        return;
      
      ActiveItem = item;

      _horizontalPositioner = new TooltipPositioner(_inputService, CompareOffset, ScreenOffset);
      // The horizontal positioner is kept separately because compare tooltips use it when the main
      // tooltip uses the quick-slot positioner.
      _positioner = !isQuickSlot ? _horizontalPositioner : new QuickTooltipPositioner(_inputService, CompareOffset, ScreenOffset);
      
      ShowTooltips(item, isQuickSlot, rectTransform);
    }

    public void Hide()
    {
      // Clearing ActiveItem makes any pending show step stop at its next check.
      ActiveItem = null;
      
      ItemTooltip.gameObject.SetActive(false);
      ItemTooltipCompared.gameObject.SetActive(false);
      Slot.gameObject.SetActive(false);
      TooltipRingsCompare.gameObject.SetActive(false);
      TooltipRingsCompared.gameObject.SetActive(false);
      Swap.SetActive(false);
    }

    public ItemTooltip Fill(ItemTooltip tooltip, Item item)
    {
      // A null item leaves the tooltip's previous model in place.
      if (item == null)
        return tooltip;
      
      tooltip.SetModel(item.TooltipModel(IsEquipped(item), GetGearSlotTypeId(item), true));
      return tooltip;
    }

    private async void ShowTooltips(Item item, bool isQuickSlot, RectTransform rectTransform)
    {
      await ActivateMainTooltip(item, isQuickSlot, rectTransform);

      // If a Show or Hide ran during the await, ActiveItem changed and no compare tooltip is shown
      // for this item.
      if (ActiveItem != item)
        return;

      if (CompareNeeded(item)) 
        ActivateCompareTooltip(item, isQuickSlot);
    }

    private async Task ActivateMainTooltip(Item item, bool isQuickSlot, RectTransform rectTransform = null)
    {
      // An explicit rectTransform takes priority. Otherwise the rect comes from the quick bar cell
      // or from ItemGameCache.
      RectTransform uiItemPosition = rectTransform ? rectTransform :
        isQuickSlot ? SlotItemToScreenPoint(item) : InventoryItemToScreenPoint(item);
      
      Vector2 itemPosition = WorldToScreenPoint(uiItemPosition);
      Vector2 itemSize = uiItemPosition.rect.size;
      // Parked off-screen until its size is known after layout.
      CompareTooltip.anchoredPosition = _startPosition;

      // An equipped ring shown from the quick bar also gets the ring strip, with its own slot lit.
      if(item.IsRing() && isQuickSlot && IsEquipped(item))
        ConfigureRingsTooltip(TooltipRingsCompare, _gear.Rings, item);
      
      await ConfigureTooltip(ItemTooltip, item, true, IsEquipped(item));

      if (ActiveItem != item)
        return;
      
      SetTooltipPosition((itemPosition, itemSize), CompareTooltip, _positioner);
    }

    private void ActivateCompareTooltip(Item item, bool isQuickSlot)
    {
      // For quick-slot items the compare tooltips use the horizontal positioner rather than the
      // quick one.
      ITooltipPositioner positioner = isQuickSlot ? _horizontalPositioner : _positioner;
      
      if (item is Ring)
         SetRingTooltipComparePosition(item, positioner);
      else
        SetTooltipComparePositionWithSlot(item, positioner);
      
      // Swap is shown only while the loot view is not active in the hierarchy.
      Swap.SetActive(!_lootController.gameObject.activeInHierarchy);
    }

    private async void SetTooltipComparePositionWithSlot(Item item, ITooltipPositioner tooltipPositioner)
    {
      // CompareNeeded has already ensured this is a non-null item other than the shown one.
      Item equippedItem = _gear.GetItem(item.ItemType);
      
      (Vector2 itemPosition, Vector2 itemSize) = (CompareTooltip.anchoredPosition, 
        new Vector2(CompareTooltip.rect.width, CompareTooltip.rect.height));
      
      ComparedTooltip.anchoredPosition = _startPosition;
      await ConfigureTooltip(ItemTooltipCompared, equippedItem, false, true);

      if (ActiveItem != item)
        return;
      
      // The compared tooltip is placed against the main tooltip's anchored position and size, read
      // before the await.
      SetTooltipPosition((itemPosition, itemSize), ComparedTooltip, tooltipPositioner);

      SlotIcon.sprite = equippedItem.Graphics.InventoryImage;
      Slot.anchoredPosition = _startPosition;
      Slot.gameObject.SetActive(true);
      
      (itemPosition, itemSize) = (ComparedTooltip.anchoredPosition, 
        new Vector2(ComparedTooltip.rect.width, ComparedTooltip.rect.height));
      
      // Two yields let the slot icon lay out before it is placed against the compared tooltip's
      // final position.
      await Task.Yield();
      await Task.Yield();

      if (ActiveItem != item)
        return;
      
      SetTooltipPosition((itemPosition, itemSize), Slot, tooltipPositioner);
    }

    private async void SetRingTooltipComparePosition(Item item, ITooltipPositioner tooltipPositioner)
    {
      // CompareNeeded has ensured that at least one ring is equipped and that this item is not
      // among them, so First finds one.
      Item ring = _gear.Rings.First(x => x != item && x != null);
      (Vector2 itemPosition, Vector2 itemSize) =
        (CompareTooltip.anchoredPosition, new Vector2(CompareTooltip.rect.width, CompareTooltip.rect.height));

      ComparedTooltip.anchoredPosition = _startPosition;
      // The compared side shows every gear ring, with the chosen equipped ring lit.
      ConfigureRingsTooltip(TooltipRingsCompared, _gear.Rings, ring);
      await ConfigureTooltip(ItemTooltipCompared, ring, false, true);

      if (ActiveItem != item)
        return;
      
      SetTooltipPosition((itemPosition, itemSize), ComparedTooltip, tooltipPositioner);
    }

    private void ConfigureRingsTooltip(TooltipRings tooltipRings, Ring[] gearRings, Item item)
    {
      tooltipRings.Set(gearRings, gearRings.IndexOf(item));
      tooltipRings.gameObject.SetActive(true);
    }

    private void SetTooltipPosition((Vector2 itemPosition, Vector2 itemSize) itemRect, RectTransform rectTransform, ITooltipPositioner tooltipPositioner) =>
      rectTransform.anchoredPosition =
        tooltipPositioner.CalculateTooltipPosition(itemRect.itemPosition, itemRect.itemSize, rectTransform);

    private async Task ConfigureTooltip(ItemTooltip tooltip, Item item, bool isComparable, bool isEquipped)
    {
      // Only rings get a slot id here. After activation, two yields let the tooltip's layout
      // settle before callers read its rect for positioning.
      tooltip.SetModel(item.TooltipModel(isEquipped, GetGearSlotTypeId(item), isComparable));
      tooltip.gameObject.SetActive(true);
      await Task.Yield();
      await Task.Yield();
    }
    
    private RectTransform SlotItemToScreenPoint(Item item)
    {
      if (item.IsRing())
      {
        // Ring cells are matched through the ring slot service by cell Id, other items by the
        // cell's Item. First throws if no cell holds the item.
        return _quickBar.SkillCells.First(x => x != null && _ringSlotsViewService.RingSlotByTypeId(x.Id).Item == item)
          .GetComponent<RectTransform>();
      }

      return _quickBar.ItemCells.First(x => x != null && x.Item == item).GetComponent<RectTransform>();
    }

    private RectTransform InventoryItemToScreenPoint(Item item) =>
      ItemGameCache.Get(item).RectTransform;

    private Vector2 WorldToScreenPoint(RectTransform rectTransform)
    {
      Rect r = rectTransform.rect;
      Vector2 pivot = rectTransform.pivot;
      // This is the offset from the pivot to the rect's centre. Pivot (0,1) on a 100 by 50 rect
      // gives (-50, 25), and subtracting it moves the point to the centre.
      var offset = new Vector2((pivot.x - 0.5f) * r.width, (pivot.y - 0.5f) * r.height);
      
      return (Vector2)WorldToScreenPoint(_uiCamera.transform.position, rectTransform.position) - offset;
    }

    /// <summary>
    /// The result is in pixels measured from the UI camera's position, not from a screen corner.
    /// </summary>
    private Vector3 WorldToScreenPoint(Vector3 from, Vector3 to) =>
      (to - from) * PreferencePixelsPerUnit;

    private bool IsEquipped(Item item)
    {
      // A non-ring is equipped when the gear slot for its type holds this instance. A ring is
      // equipped when any ring slot holds it.
      if (!(item is Ring ring))
        return _gear.GetItem(item.ItemType) == item;
      
      return _gear.Rings.Any(x => x == item);
    }
    
    private GearSlotTypeId? GetGearSlotTypeId(Item item)
    {
      // Only a ring gets a slot id: that of the gear slot whose item has the same InstanceId. Any
      // other item, and an unequipped ring, gets null.
      var result = default(GearSlotTypeId?);
      if(item is Ring)
        result = GetEquippedSlot(item)?.SlotTypeId;
      return result;
    }

    private bool CompareNeeded(Item item)
    {
      // Rings are compared only when some ring is equipped and this one is not; with no rings
      // equipped there is no comparison. Other items are compared when an equipped item of the
      // same type exists and differs.
      if (item.ItemType == Mechanics.ItemType.Ring)
      {
        if (_gear.Rings.Any(x => x != null))
          return _gear.Rings.IndexOf(item) == -1;
        
        return false;
      }
      
      var equipped = _gear.GetItem(item.ItemType);
      return equipped != null && equipped != item;
    }

    private GearSlotController GetEquippedSlot(Item item) =>
      _gear.SlotControllers.FirstOrDefault(x => x.Slot.Item != null && x.Slot.Item.InstanceId == item.InstanceId);
  }
}
