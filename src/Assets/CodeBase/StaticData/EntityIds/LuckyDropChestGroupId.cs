namespace Assets.CodeBase.StaticData.EntityIds
{
  /// <summary>
  /// Lucky drop chest groups.
  /// </summary>
  public enum LuckyDropChestGroupId
  {
    Chester3
  }
}
