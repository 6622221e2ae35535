/*
 * Rolls life steal for weapons only and stores it as a fraction of 100.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
  public class LifeStealGenerator : RangedStatGenerator
  {
    private const float BaseValue = 1f;

    protected override float WeightPrice() => 0.04f;
    protected override float MinValue() => 1f;

    /// <summary>
    /// The cap is 7 plus 3 per rarity step. For a rarity value of 3 this gives 13.
    /// </summary>
    protected override float MaxValue(Item item)
    {
      var rarityLevel = ((int) item.ItemRarity - 1);
      return 7 + 3 * rarityLevel;
    }

    public override bool Prepare(Item item) => item.IsWeapon() && base.Prepare(item);
    public override StatsMain GetStat()     => StatsMain.LifeStealPerc;

    /// <summary>
    /// A roll of 5 is stored as 0.05.
    /// </summary>
    protected override void AddValue(Item item, float value) => AddStat(item, GetStat(), value * BaseValue / 100);
  }
}
