/*
 * Armor rolls for anything that is not a weapon, at the same chance for every armor set type. The
 * rolled value is stored on the item unscaled through AddStat.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Items.Rings;
using CodeBase.Gameplay.Mechanics.Items;
using Data.Stats;
using Mechanics;
using UnityEngine;

namespace Gameplay.Managers.Loot.StatGenerator
{
  public class ArmorGenerator : RangedStatGenerator
  {
    protected override float WeightPrice() => 0.14f;

    /// <summary>
    /// Non-weapons are excluded here, and the base class check must pass as well.
    /// </summary>
    public override bool IsSuitableFor(Item item) => item.ItemType != ItemType.Weapon && base.IsSuitableFor(item);

    public override StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type) => StatGeneratedChance.B;

    protected override float MinValue() => 0.1f;

    /// <summary>
    /// The cap grows by 2 per rarity step. For a rarity whose integer value is 3, this gives 2 * 2
    /// = 4.
    /// </summary>
    protected override float MaxValue(Item item)
    {
      var levelBonus = ((int) item.ItemRarity - 1);
      return 2 * levelBonus;
    }
    protected override int Precise() => 1;

    protected override void AddValue(Item item, float value) => AddStat(item, GetStat(), value);

    public override StatsMain GetStat() => StatsMain.Armor;
  }
}
