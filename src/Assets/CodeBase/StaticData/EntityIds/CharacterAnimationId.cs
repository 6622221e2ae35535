namespace Assets.CodeBase.StaticData.EntityIds
{
  /// <summary>
  /// Dialog animation indices (1-based, as Animates takes them).
  /// </summary>
  public enum CharacterAnimationId
  {
    Die = 1
  }
}
