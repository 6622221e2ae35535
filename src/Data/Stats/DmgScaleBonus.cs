/*
 * Per-rarity damage scaling: a main bonus with two level increments and an extra bonus with one.
 */
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Data.Stats
{
  public class DmgScaleBonus
  {
    public ItemRarity Rarity;
    public Bonus MainStatBonus;
    public int MainBonusIncLevel1;
    public int MainBonusIncLevel2;
    public Bonus ExtraStatBonus;
    public int ExtraBonusIncLevel;
  }
}
