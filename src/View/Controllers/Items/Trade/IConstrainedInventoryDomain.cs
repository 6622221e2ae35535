/*
 * Places an item into a target list capped at maxCount and restricted to allowed item types and
 * prototypes, reporting a PutResult.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using Mechanics;

namespace View.Controllers.Items.Trade
{
  public interface IConstrainedInventoryDomain
  {
    PutResult Put(Item item, List<Item> to, int maxCount, List<ItemType> validTypes,
      List<ItemPrototypeId> validPrototypes);
  }
}
