namespace StaticData.Dialogs.UndefeatableChallenge
{
  /// <summary>
  /// Hero dialog positions (1-based, as HeroMovesTo takes them).
  /// </summary>
  public enum Append
  {
    End = 1,
    After = 2
  }
}
