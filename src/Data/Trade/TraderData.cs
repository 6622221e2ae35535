/*
 * A trader's saved stock and interest rates, with methods to add, remove and price items.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using UnityEngine.Serialization;

namespace Data.Trade
{
  [Serializable]
  public class TraderData
  {
    public List<Item> Items;
    public float BuyInterestRate;
    public float SellInterestRate;

    /// <summary>
    /// Values saved under the name CurrentProgress are read into Level.
    /// </summary>
    [FormerlySerializedAs("CurrentProgress")]
    public int Level;
    
    public void RemoveItems(Item item, int count)
    {
      // Reduces the quantity by count and drops the entry at zero or below; an item that is not
      // found is ignored.
      var itemIndex = FindItemIndex(item);

      if (itemIndex == -1)
        return;
      
      var stackableItem = Items[itemIndex];

      stackableItem.Quantity -= count;

      if (stackableItem.Quantity <= 0)
        Items.RemoveAt(itemIndex);
    }

    public void AddItems(Item item)
    {
      // A non-stackable or unstocked item is marked up by SellInterestRate and appended, so price
      // 10 at rate 1.5 becomes 15. A stackable already in stock only adds its quantity, matched by
      // prototype id, and the stored price stays.
      if (!(item is StackableItem) || FindItemIndex(item) == -1)
      {
        item.Price = (int) (item.Price * SellInterestRate);
        Items.Add(item);
      }
      else
        Items[FindItemIndex(item)].Quantity += item.Quantity;  
    }

    /// <summary>
    /// Divides by BuyInterestRate and truncates, so 100 at rate 2 gives 50.
    /// </summary>
    public int SellPrice(int basePrice) => (int) (basePrice / BuyInterestRate);

    private int FindItemIndex(Item item)
    {
      return item is StackableItem
        ? Items.FindIndex(i => i.PrototypeId == item.PrototypeId)
        : Items.FindIndex(i => i == item);
    }
  }
}
