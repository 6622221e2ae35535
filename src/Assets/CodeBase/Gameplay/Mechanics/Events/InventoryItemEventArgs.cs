/*
 * Carries an inventory item's integer prototype id for an event.
 */
namespace Assets.CodeBase.Gameplay.Mechanics.Events {
  public class InventoryItemEventArgs {
    public int ItemPrototypeId;
    public InventoryItemEventArgs(int itemPrototypeId) => ItemPrototypeId = itemPrototypeId;
  }
}
