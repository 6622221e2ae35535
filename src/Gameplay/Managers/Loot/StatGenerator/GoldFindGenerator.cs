/*
 * Rolls a gold find bonus on armor, rings, weapons and shields at chance B for every set type. The
 * roll is stored as a fraction of 100.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Items.Rings;
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
  public class GoldFindGenerator : RangedStatGenerator
  {
    private const float BaseValue = 1.0f;

    protected override float WeightPrice() => 0.02f;

    protected override float MinValue() => 2;

    /// <summary>
    /// The cap is 3 plus 2 per rarity step. For a rarity value of 3 this gives 7, against a minimum
    /// of 2.
    /// </summary>
    protected override float MaxValue(Item item)
    {
      var levelBonus = ((int) item.ItemRarity - 1);
      return 3 + 2 * levelBonus;
    }

    public override StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type) => StatGeneratedChance.B;

    /// <summary>
    /// Unlike ExpUpStatGenerator, this filters in IsSuitableFor rather than Prepare.
    /// </summary>
    public override bool IsSuitableFor(Item item) => (item.IsArmor() || item.IsRing() || item.IsWeapon() || item.IsShield()) && base.IsSuitableFor(item);

    public override StatsMain GetStat() => StatsMain.GoldFind;

    /// <summary>
    /// A roll of 5 is stored as 5 * 1 / 100 = 0.05.
    /// </summary>
    protected override void AddValue(Item item, float roundToPercent) =>
      AddStat(item, StatsMain.GoldFind, roundToPercent * BaseValue/100);
  }
}
