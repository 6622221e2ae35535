namespace Assets.CodeBase.StaticData.Dialogs
{
  public static class WhitespaceExtensions
  {
    /// <summary>
    /// True for null, empty, or only whitespace.
    /// </summary>
    public static bool Blank(this string text) =>
      string.IsNullOrWhiteSpace(text);
  }
}
