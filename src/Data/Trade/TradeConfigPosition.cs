/*
 * One stock line: an item prototype id, a count and a price.
 */
using System;
using Assets.CodeBase.StaticData.EntityIds;

namespace Data.Trade
{
  [Serializable]
  public class TradeConfigPosition
  {
    public ItemPrototypeId Item;
    public int Count;
    public int Price;
  }
}
