/*
 * Rolls an experience gain bonus on armor, rings, weapons and shields, and stores it as a
 * fraction.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Items.Rings;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
  public class ExpUpStatGenerator : RangedStatGenerator
  {
    private const float BaseValue = 1.0f;

    protected override float WeightPrice() => 0.009f;

    protected override float MinValue() => 2.0f;

    /// <summary>
    /// With a rarity value of 3, the cap is 16 + 2 * 8 = 32.
    /// </summary>
    protected override float MaxValue(Item item)
    {
      var levelBonus = ((int) item.ItemRarity - 1);
      return 16 + levelBonus * 8;
    }

    public override StatsMain GetStat() => StatsMain.ExpUp;

    /// <summary>
    /// Item kind is checked before the base preparation runs, so other kinds never reach it.
    /// </summary>
    public override bool Prepare(Item item) =>
      (item.IsArmor() || item.IsRing() || item.IsWeapon() || item.IsShield()) && base.Prepare(item);

    /// <summary>
    /// Because BaseValue is 1, a roll of 20 is stored as 0.2.
    /// </summary>
    protected override void AddValue(Item item, float value) => AddStat(item, StatsMain.ExpUp, value * BaseValue / 100);
  }
}
