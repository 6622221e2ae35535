/*
 * Rolls a percentage and turns it into flat HP from a base that depends on item level. The base is
 * computed in Prepare and kept in a field that AddValue reads later, so Prepare must run on this
 * same instance before AddValue for each item. Heavy sets roll it more readily than light ones.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Items.Rings;
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
  public class HpGenerator : RangedStatGenerator
  {
    protected override float WeightPrice() => 0.1f;
    protected override float MinValue() => 2.0f;

    protected override float MaxValue(Item item)
    {
      var levelBonus = ((int) item.ItemRarity - 1);
      return 3 + 2 * levelBonus;
    }

    public override StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type)
    {
      switch (type)
      {
        case ArmorSetType.Heavy:
          return StatGeneratedChance.A;
        case ArmorSetType.Light:
          return StatGeneratedChance.B;
        default:
          return StatGeneratedChance.C;
      }
    }

    public override bool IsSuitableFor(Item item) => item.IsArmor() && base.IsSuitableFor(item);

    public override StatsMain GetStat() => StatsMain.HPInc;

    /// <summary>
    /// This holds the base for the item most recently passed to Prepare. It is shared state, so
    /// preparing another item in between would change what AddValue uses.
    /// </summary>
    private float _baseHp;

    public override bool Prepare(Item item)
    {
      // Level 1 gives a base of 200, and level 11 gives (10 * 10) + 200 = 300.
      _baseHp = (item.ItemLevel - 1) * 10 + 200;
      return base.Prepare(item);
    }

    protected override void AddValue(Item item, float value)
    {
      // The roll is a percent of the base. A roll of 4 at level 11 adds 4 * 300 / 100 = 12 HP.
      AddStat(item, StatsMain.HPInc, value * _baseHp/100);
    }
  }
}
