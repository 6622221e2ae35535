/*
 * Grants the Durable ascension flag, not a numeric stat, to armor and rings that lack it, and
 * charges a fixed weight for it.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Items.Rings;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
  public class DurableStatGenerator : RandomStatGenerator
  {
    private const float WeightPrice = 0.16f;
    /// <summary>
    /// Items already marked Durable are rejected, so the flag is granted at most once per item.
    /// </summary>
    public override bool Prepare(Item item)       => (item is Armor || item is Ring) && !item.Ascension.Durable;
    public override float Generate(Item item, float maxWeight)
    {
      // If the remaining budget is too small, nothing changes and no weight is charged. Otherwise
      // the flag is set and the full price is returned as spent weight.
      if (WeightPrice > maxWeight)
        return 0.0f;

      item.Ascension.Durable = true;
      return WeightPrice;
    }

    public override float MinWeightRequired(Item item) => WeightPrice;
  }
}
