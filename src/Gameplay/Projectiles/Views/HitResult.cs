/*
 * Enums for projectile outcomes: what happens when the projectile reaches a target or is repelled,
 * its active state, and how it sticks.
 */
namespace Gameplay.Projectiles.Views
{
    public enum Reached
    {
        None = 0,
        Destroy = 1,
        Stick = 2,
        Bounce = 3,
        BounceToPlayer = 4,
        Fall = 5,
        FallNeutralized = 6
    }

    /// <summary>
    /// Repelled starts at NoHitbox zero, so an unset value means no hitbox.
    /// </summary>
    public enum Repelled
    {
        NoHitbox = 0,
        Destroy = 1,
        FallNeutralized = 2,
        DestroyAndAffect = 3,
        IgnoreHits = 4,
        BounceNeutralized = 5,
        BounceActive = 6,
    }
    
    public enum State
    {
        Active = 0,
        Neutralized = 1
    }

    public enum Sticks
    {
        AtLocalZero = 0,
        AtWorldPosition = 1
    }
}
