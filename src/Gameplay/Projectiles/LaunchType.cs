/*
 * Projectile launch path: Linear, the zero default, or Toss.
 */
namespace Gameplay.Projectiles
{
    public enum LaunchType
    {
        Linear,
        Toss
    }
}
