/*
 * Rolls an item-upgrade chance bonus, stored as a fraction of 100, on items of level 1 and above.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
  public class ItemUpgradeChangeGenerator : RangedStatGenerator
  {
    protected override float WeightPrice() => 0.08f;
    protected override float MinValue() => 1;

    public override StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type) => StatGeneratedChance.B;

    protected override int MinItemLevelRequired() => 1;

    /// <summary>
    /// The cap is 5 plus 2 per rarity step. For a rarity value of 3 this gives 9.
    /// </summary>
    protected override float MaxValue(Item item) => 5 + ((int) item.ItemRarity - 1) * 2;

    /// <summary>
    /// A roll of 6 is stored as 0.06.
    /// </summary>
    protected override void AddValue(Item item, float value) => AddStat(item, GetStat(), value / 100);

    public override StatsMain GetStat() => StatsMain.ItemUpgradeChance;
  }
}
