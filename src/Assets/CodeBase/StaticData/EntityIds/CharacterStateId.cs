namespace Assets.CodeBase.StaticData.EntityIds
{
  /// <summary>
  /// Dialog animation state indices (1-based, as EntersAnimationState takes them).
  /// </summary>
  public enum CharacterStateId
  {
    TormentressOutro = 1
  }
}
