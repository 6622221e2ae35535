/*
 * Rolls HP regeneration for armor only, at chance B for every set type, and stores a quarter of
 * the roll.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
  public class HpRegenGenerator : RangedStatGenerator
  {
    protected override float WeightPrice() => 0.12f;
    protected override float MinValue() => 1.0f;

    /// <summary>
    /// The cap is 2 plus 2 per rarity step. For a rarity value of 3 this gives 6.
    /// </summary>
    protected override float MaxValue(Item item)
    {
      var levelBonus = ((int) item.ItemRarity - 1);
      return 2 + 2 * levelBonus;
    }

    public override StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type) => StatGeneratedChance.B;

    /// <summary>
    /// Only the armor check applies here, because the base class check is not called.
    /// </summary>
    public override bool IsSuitableFor(Item item) => item.IsArmor();
    public override StatsMain GetStat()                                      => StatsMain.HPRegen;
    /// <summary>
    /// A roll of 4 is stored as 4 * 0.25 = 1.
    /// </summary>
    protected override void AddValue(Item item, float value) => AddStat(item, StatsMain.HPRegen, value * 0.25f);
  }
}
