namespace StaticData.Dialogs.UndefeatableChallenge
{
  /// <summary>
  /// Dialog animation indices of the challenge's actors; explicit values from 1, as Animates takes them.
  /// </summary>
  public static class Animations
  {
    public enum MandrikAnims
    {
      TeleportOut = 1,
      Idle = 2,
      BowForth = 3,
      TeleportIn = 4,
      Drink2_0_1 = 5
    }

    public enum SofAnims
    {
      InstantShakeLittle = 1
    }
  }
}
