namespace Assets.CodeBase.View.Controllers.Enemies
{
  /// <summary>
  /// Values of the gameplay setting GameplaySettings.ParryIndicatorSettings. Manual (1) is the
  /// timing indicator that ParryIndicatorsSelector shows.
  /// </summary>
  public static class ParryIndicatorSettings
  {
    public const int Manual = 1;
  }
}
