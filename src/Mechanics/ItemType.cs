namespace Mechanics
{
  /// <summary>
  /// Values are explicit and start at 1; saved data depends on these numbers, so existing ones must
  /// stay unchanged.
  /// </summary>
  public enum ItemType
  {
    Any = 1,
    Weapon = 2,
    Belt = 3,
    Helmet = 4,
    Ring = 5,
    Boots = 6,
    Offhand = 7,
    Body = 8,
    Gloves = 9,
    Amulet = 10,
    Cape = 11,
    Gem = 12,
    Reagent = 13,
    QuestItem = 14,
    Potion = 15,
    TargetingItem = 16,
    // new types should be added in the
    // end of this enum list to avoid
    // loading savings gone wrong
    StackableMisc = 17
  }
}
