/*
 * Inventory section keyed by prototype id: matching, adding with leftover returned as residue,
 * removing, taking and membership checks.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;

namespace View.Controllers.Items
{
  public interface ISubInventory
  {
    bool Matches(ItemPrototypeId id);
    bool TryAddItem(Item item, out Item residue);
    Item RemoveItem(ItemPrototypeId id);
    Item TakeItem(ItemPrototypeId id);
    bool Contains(ItemPrototypeId id);
    bool CanTryAddItem { get; }
  }
}
