namespace Gameplay.EffectProcessing
{
  public static class AffectionFinishing
  {
    /// <summary>
    /// Marks the affection as processed; CleanupProcessedAffections destroys it. The number tells
    /// which pass, system or reason finished it.
    /// </summary>
    public static AffectionEntity AsFinished(this AffectionEntity affection, int of = 0)
    {
      affection.isProcessingFinished = true;
      return affection;
    }
  }

  /// <summary>
  /// Numbers of the passes that finish affections, given to AsFinished.
  /// </summary>
  public static class AffectionExecution
  {
    public static class Order
    {
      public const int EffectDamage = 1;
      public const int Heal = 2;
      public const int RestoreStamina = 3;
    }
  }

  public static class ProcessingPasses
  {
    public const int StaminaRestore = 10;
    public const int Stun = 11;
    public const int AnimationStop = 12;
    public const int Silence = 13;
    public const int Invulnerable = 14;
    public const int EffectImmune = 15;
    public const int Immortality = 16;
    public const int ParryHint = 17;
  }

  public static class SystemId
  {
    public const int BlockSystem = 30;
    public const int CooldownResetSystem = 31;
    public const int CooldownChangeSystem = 32;
  }

  public static class FinishedReason
  {
    public const int ItemUnequip = 40;
  }
}
