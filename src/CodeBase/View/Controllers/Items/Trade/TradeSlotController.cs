/*
 * Mirrors the player's gear slots and quick bar into a trade screen while it is enabled. On enable
 * each trader slot is initialised from the gear data for its slot type and the matching player
 * slot's Refreshed event is hooked, so player slot changes refresh the trader copy; quick bar
 * items are copied into local cells. On disable the hooks are removed, player slots refreshed, and
 * local cell items written back to the quick bar.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Controllers.UI.Dragging;
using Assets.CodeBase.View.UI.QuickBar;
using Assets.CodeBase.Data;
using Assets.CodeBase.View.Controllers;
using Data;
using View.UI.QuickBar;
using Zenject;

namespace CodeBase.View.Controllers.Items.Trade
{
   public class TradeSlotController : ControllerBase
  {
    public List<GearSlotController> ItemSlots;
    public List<QuickBarItemCell> ItemCells;
    
    /// <summary>
    /// Pairs of trader slot (from) and the player's slot of the same type (backup), filled on
    /// enable and cleared on disable.
    /// </summary>
    private readonly List<(GearSlotController from, GearSlotController backup)> _gearSlotControllers = new();
    
    private GearController _gear;
    private QuickBarController _quickBar;

    private GearData GearData => GameData.GearData;

    [Inject]
    private void Construct(GearController gear, QuickBarController quickBar)
    {
      _gear = gear;
      _quickBar = quickBar;
    }

    protected override void OnEnabled()
    {
      MoveItemToTraderSlots();
      SetItemInQuickCells();
    }

    protected override void OnDisabled()
    {
      ResetPlayerSlots();
      ResetPlayerQuickCell();
    }

    private void SlotItemChanged(GearSlotTypeId slotTypeId) => 
      _gearSlotControllers.First(x => x.from.SlotTypeId == slotTypeId).from.Refresh();

    private void SetItemInQuickCells()
    {
      // Indexed by the quick bar's cell count, so ItemCells needs at least that many entries.
      for (int i = 0; i < _quickBar.ItemCells.Length; i++) 
        ItemCells[i].InitItemCell(i, _quickBar.ItemCells[i].Item);
    }

    private void MoveItemToTraderSlots()
    {
      foreach (GearSlotController traderSlot in ItemSlots)
      {
        // First throws if the player's gear has no slot of the trader slot's type.
        GearSlotController playerSlot = _gear.SlotControllers.First(x => x.SlotTypeId == traderSlot.SlotTypeId);

        playerSlot.Refreshed += SlotItemChanged;
        _gearSlotControllers.Add((from: traderSlot, backup: playerSlot));

        traderSlot.Init(GearData.SlotsByType[traderSlot.SlotTypeId], _gear);
        traderSlot.Refresh();
      }
    }

    private void ResetPlayerQuickCell()
    {
      for (int i = 0; i < _quickBar.ItemCells.Length; i++) 
        _quickBar.ItemCells[i].InitItemCell(i, ItemCells[i].Item);
    }
    
    private void ResetPlayerSlots()
    {
      foreach ((GearSlotController from, GearSlotController backup) in _gearSlotControllers)
      {
        backup.Refreshed -= SlotItemChanged;
        backup.Refresh();
      }
      // Cleared so the next enable does not add duplicate pairs or hooks.
      _gearSlotControllers.Clear();
    }
  }
}
