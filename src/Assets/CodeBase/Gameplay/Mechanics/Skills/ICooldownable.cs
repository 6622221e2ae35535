namespace Assets.CodeBase.Gameplay.Mechanics.Skills
{
  /// <summary>
  /// Something the CooldownArbiter can put on cooldown: one cooldown per TypeId, Cooldown seconds long.
  /// </summary>
  public interface ICooldownable
  {
    int TypeId { get; }
    float Cooldown { get; }
  }
}
