namespace Assets.CodeBase.StaticData.EntityIds
{
  /// <summary>
  /// Achievement parameter names; callers pass nameof(member).
  /// </summary>
  public enum AchievementParameterId
  {
    MidgetsKilled,
    MidgetsSpared
  }
}
