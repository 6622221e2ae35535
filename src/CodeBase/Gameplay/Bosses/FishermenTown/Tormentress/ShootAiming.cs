/*
 * Sets how a shot is aimed: along a set direction (0, the default) or at the hero's head (1).
 */
namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress
{
    public enum ShootAiming
    {
        AlongDirection = 0,
        HeroHead = 1
    }
}
