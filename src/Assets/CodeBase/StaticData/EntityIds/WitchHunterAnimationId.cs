namespace Assets.CodeBase.StaticData.EntityIds
{
  /// <summary>
  /// The witch hunter's dialog animation indices (1-based, as Animates takes them).
  /// </summary>
  public enum WitchHunterAnimationId
  {
    Cast = 1
  }
}
