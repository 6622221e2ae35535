/*
 * Rolls HP gained on a kill for weapons only, stored as a fraction. UniqueEffectRandomizer also
 * uses it as one of its unique effects.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
  public class LifeOnKillGenerator : RangedStatGenerator
  {
    private const float BaseValue = 1.0f;

    protected override float WeightPrice() => 0.015f;
    protected override float MinValue() => 8f;

    /// <summary>
    /// The cap is 15 plus 6 per rarity step. For a rarity value of 3 this gives 27, against a
    /// minimum of 8.
    /// </summary>
    protected override float MaxValue(Item item)
    {
      var rarityBonus = ((int) item.ItemRarity - 1);
      return 15 + rarityBonus * 6;
    }

    /// <summary>
    /// Non-weapons fail before the base preparation runs.
    /// </summary>
    public override bool Prepare(Item item) => item.IsWeapon() && base.Prepare(item);
    public override StatsMain GetStat()                   => StatsMain.HPAfterKill;

    /// <summary>
    /// A roll of 10 is stored as 0.1.
    /// </summary>
    protected override void AddValue(Item item, float value) => AddStat(item, StatsMain.HPAfterKill, value * BaseValue/100);
  }
}
