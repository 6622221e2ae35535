namespace Assets.CodeBase.Gameplay.Mechanics.Items
{
  /// <summary>
  /// Kind of a weapon; picks its default hit fx, riposte fx and cursor.
  /// </summary>
  public enum WeaponType
  {
    Sword,
    Axe,
    Blunt,
    Mace,
    Hammer
  }
}
