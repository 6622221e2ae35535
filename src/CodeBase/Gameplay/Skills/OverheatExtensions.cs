namespace CodeBase.Gameplay.Skills
{
  public static class OverheatExtensions
  {
    /// <summary>
    /// The spell reached its heat limit: its vibrance switches off until it is activated again.
    /// </summary>
    public static void Overheat(this GameEntity spell) =>
      spell.VibranceSpell.Deactivate();
  }
}
