/*
 * Trading party that lists its items, sells a count, and may refuse a purchase.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Items;

namespace View.Controllers.Items.Trade
{
  public interface ITrader
  {
    List<Item> Items();
    void Sell(Item item, int count);
    bool TryBuy(Item item, int count);
  }
}
