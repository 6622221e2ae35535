/*
 * Rolls a flat cap for elemental damage over time, only on heavy armor sets, and stores it
 * unscaled through AddStat.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Items.Rings;
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
  public class ElementalDotFlatCapGenerator : RangedStatGenerator
  {
    protected override float WeightPrice() => 0.14f;
    protected override float MinValue() => 1.0f;

    /// <summary>
    /// The cap is 2 per rarity step. For a rarity value of 3 this gives 4, against a MinValue of 1.
    /// </summary>
    protected override float MaxValue(Item item)
    {
      var levelBonus = ((int) item.ItemRarity - 1);
      return 2 * levelBonus;
    }

    public override StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type)
    {
      // Every set type other than Heavy gets None, so this stat never rolls on light, magical or
      // other sets.
      return type == ArmorSetType.Heavy ? StatGeneratedChance.S : StatGeneratedChance.None;
    }

    protected override void AddValue(Item item, float value) => AddStat(item, GetStat(), value);

    public override StatsMain GetStat() => StatsMain.ElementalDotFlatCap;
  }
}
