/*
 * Adds an ascension bonus to an item's minimum damage, maximum damage and armor. Each bonus is the
 * original prototype's value times the ascension's base-stat percent, rounded to whole numbers for
 * weapons and to one decimal otherwise. Items without an ascension are left unchanged.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Common.Extensions;
using Gameplay.Managers.Loot;
using Mechanics;
using System;

namespace Assets.CodeBase.Gameplay.Managers {
  public class BaseStatsIncreaseRandomizer : IStatsRandomizer {
    private readonly StatsMain[] _statsToIncrease = {
      StatsMain.MinDamage,
      StatsMain.MaxDamage,
      StatsMain.Armor
    };

    public void Randomize(Mechanics.Items.Item item) {
      if (item.Ascension == null)
        return;

      Mechanics.Items.Item originalItem = Repo.Items.GetOriginalPrototype(item.PrototypeId);
      float percent = item.Ascension.BaseStatIncrease.Value();

      foreach (StatsMain stat in _statsToIncrease) {
        float baseStatBonus = originalItem.Stats.SafeValue(stat);

        // Stats that are absent or zero on the prototype get no bonus, so percent scaling never
        // creates a stat.
        if (baseStatBonus > float.Epsilon) {
          float roundedIncreasedStat =
            (float) Math.Round(baseStatBonus * percent, item.ItemType == ItemType.Weapon ? 0 : 1);
          item.Stats.Increment(stat, roundedIncreasedStat);
        }
      }
    }
  }
}
