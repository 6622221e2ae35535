/*
 * Enemy sound clip slots with explicit, non-contiguous numbers; Unknown is implicitly 0, so it is
 * the default.
 */
namespace View.Controllers.Enemies.Sound
{
  public enum EnemySoundClip
  {
    Unknown,
    /// <summary>
    /// Values 10, 20, 30 then 31 to 36; Ability follows the same pattern from 40.
    /// </summary>
    AttackStart1 = 10,
    AttackStart2 = 20,
    AttackStart3 = 30,
    AttackStart4 = 31,
    AttackStart5 = 32,
    AttackStart6 = 33,
    AttackStart7 = 34,
    AttackStart8 = 35,
    AttackStart9 = 36,
    Ability1 = 40,
    Ability2 = 50,
    Ability3 = 60,
    Ability4 = 61,
    Ability5 = 62,
    Ability6 = 63,
    Ability7 = 64,
    Ability8 = 65,
    Ability9 = 66,
    /// <summary>
    /// Custom slots run contiguously from 70 to 84.
    /// </summary>
    Custom1 = 70,
    Custom2 = 71,
    Custom3 = 72,
    Custom4 = 73,
    Custom5 = 74,
    Custom6 = 75,
    Custom7 = 76,
    Custom8 = 77,
    Custom9 = 78,
    Custom10 = 79,
    Custom11 = 80,
    Custom12 = 81,
    Custom13 = 82,
    Custom14 = 83,
    Custom15 = 84
  }
}
