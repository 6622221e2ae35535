/*
 * Shared trader progress level plus each trader's stock, keyed by the trader's unique id.
 */
using System;
using System.Collections.Generic;

namespace Data.Trade
{
  [Serializable]
  public class TraderProgressData
  {
    public int CurrentProgressLevel;
    public Dictionary<string, TraderData> DataPerTrader = new Dictionary<string, TraderData>();
  }
}
