/*
 * Saved item list, which starts empty on construction, plus a flag for the first item-put
 * notification.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Items;

namespace CodeBase.Data
{
  public class ConstrainedInventoryData
  {
    public List<Item> Items;
    public bool FirstTimeItemPutNotified;
    public ConstrainedInventoryData() => Items = new List<Item>();
  }
}
