/*
 * Trader stock settings for one progress level: the loot table, a price margin, and the chances
 * for rare and magic items.
 */
using System;
using Gameplay.Mechanics.Loot;

namespace Data.Trade
{
  [Serializable]
  public class TradeConfigPerProgressLevel
  {
    public LootData Items;
    public int ProgressLevel;
    public float PriceMargin = 1;
    public RarityConfig Rarity = new RarityConfig();
  }
  
  [Serializable]
  public class RarityConfig
  {
    public float Rare = 0.35f;
    public float Magic = 0.55f;
  }
}
