/*
 * Describes an item change in a gear slot. It stores the slot and item, and derives the item type
 * from the slot through ToItemType at construction.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay.Mechanics.Items;

namespace Assets.CodeBase.Gameplay.Mechanics.Events {
  public class SlotItemChangedArgs {
    public Item Item;
    public global::Mechanics.ItemType ItemType;
    public GearSlotTypeId SlotTypeId;

    public SlotItemChangedArgs(GearSlotTypeId slotType, Item item) {
      SlotTypeId = slotType;
      Item = item;
      ItemType = slotType.ToItemType();
    }
  }
}
