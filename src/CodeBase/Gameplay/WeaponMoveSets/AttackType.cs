/*
 * Fast is 0 and the default; Strong is 1.
 */
namespace CodeBase.Gameplay.WeaponMoveSets
{
    public enum AttackType
    {
        Fast = 0,
        Strong = 1
    }
}
