/*
 * Handles a click on an item in an inventory, returning a bool.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;

namespace View.Controllers.Items
{
  public interface IInventoryClickProcessor
  {
    bool Process(Item item, GenericInventory inventory);
  }
}
