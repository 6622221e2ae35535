namespace CodeBase.Data
{
  public static class DataVersion
  {
    /// <summary>
    /// Saves written before the version was stored read as Unknown, the default of the field.
    /// </summary>
    public const ProgressDataVersion Initial = ProgressDataVersion.Unknown;
  }
}
