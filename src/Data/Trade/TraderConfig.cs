/*
 * Trader asset holding the interest rates and stock settings for each progress level.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Mechanics.Items;
using UnityEngine;

namespace Data.Trade
{
  [CreateAssetMenu(menuName = "Greedventory/Trade Data")]
  public class TraderConfig : ScriptableObject
  {
    public float BuyInterestRate = 1;
    public float SellInterestRate = 1;
    public List<TradeConfigPerProgressLevel> ConfigsPerLevels = new List<TradeConfigPerProgressLevel>();

    /// <summary>
    /// Picks the entry with the highest ProgressLevel not above the current one: with levels 0, 2
    /// and 5 and a current level of 3 it picks 2. Below every level it returns null, and on a tie
    /// the earlier entry stays.
    /// </summary>
    public TradeConfigPerProgressLevel ConfigByLevel(int currentProgressLevel)
    {
      TradeConfigPerProgressLevel result = null;
      foreach (var configPerLevel in ConfigsPerLevels)
        if (configPerLevel.ProgressLevel <= currentProgressLevel)
          if (result == null || configPerLevel.ProgressLevel > result.ProgressLevel)
            result = configPerLevel;
      return result;
    }

  }
}
