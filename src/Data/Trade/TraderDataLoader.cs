/*
 * Builds or restores a trader's stock from saved progress, acting as the loot context whose
 * ItemStatsGenerator rolls item stats. Load keeps a trader's saved stock until the shared trader
 * progress level rises above the level that stock was made for. It then regenerates the stock from
 * the TraderConfig and stores it under the trader's unique id.
 */
using Assets.CodeBase.Data;
using Gameplay.Mechanics.Loot.Lootables;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Data.Stats;
using Gameplay.Managers.Loot;
using Infrastructure.Identifiers;

namespace Data.Trade
{
  public class TraderDataLoader : ILootContext
  {
    private readonly ItemStatsGenerator _itemStatsGenerator;
    private readonly UniqueId _uniqueId;
    private readonly TraderConfig _traderConfig;

    public IItemStatsGenerator ItemStatsGenerator => _itemStatsGenerator;

    public TraderDataLoader(WeaponScalingDmgStatConfig weaponScalingDmgStatConfig, UniqueId uniqueId,
      TraderConfig traderConfig)
    {
      _itemStatsGenerator = new ItemStatsGenerator(weaponScalingDmgStatConfig, new RarityRandomizer());
      _uniqueId = uniqueId;
      _traderConfig = traderConfig;
    }

    public TraderData Load(ProgressData progressData)
    {
      // Missing progress containers are created here, so the ProgressData passed in is changed
      // even when a saved stock is found.
      var traderProgressData = progressData.TraderProgressData ??= new TraderProgressData();
      traderProgressData.DataPerTrader ??= new();

      if (!traderProgressData.DataPerTrader.TryGetValue(_uniqueId.Id, out var traderData)
          || traderData.Level < traderProgressData.CurrentProgressLevel)
      {
        traderData = LoadFromConfig(_traderConfig, traderProgressData.CurrentProgressLevel);
        traderProgressData.DataPerTrader[_uniqueId.Id] = traderData;
      }

      return traderData;
    }

    private TraderData LoadFromConfig(TraderConfig config, int traderProgressLevel)
    {
      var currentTradeData = config.ConfigByLevel(traderProgressLevel);

      // The level's rarity chances are written into the shared randomizer before Generate runs
      // with this loader as its context.
      _itemStatsGenerator.RarityRandomizer.RareChance = currentTradeData.Rarity.Rare;
      _itemStatsGenerator.RarityRandomizer.MagicChance = currentTradeData.Rarity.Magic;
      
      var generatedLoot = currentTradeData.Items.Generate(this);

      var data = new TraderData
      {
        Items = generatedLoot.Items,
        BuyInterestRate = config.BuyInterestRate,
        SellInterestRate = config.SellInterestRate,
        Level = traderProgressLevel,
      };
      
      // Prices get both multipliers and are truncated: 40 at a sell rate of 1.25 and a margin of
      // 1.2 gives 60.
      foreach (var item in data.Items)
        item.Price = (int) (item.Price * data.SellInterestRate * currentTradeData.PriceMargin);

      return data;
    }

    public void DropBomb()
    {
      
    }
  }
}
