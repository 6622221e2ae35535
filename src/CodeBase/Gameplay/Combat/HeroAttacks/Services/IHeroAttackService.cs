/*
 * Requests a charged attack or stops attacks.
 */
namespace CodeBase.Gameplay.Combat.HeroAttacks.Services
{
    public interface IHeroAttackService
    {
        void RequestCharge();
        void StopAllAttacks();
    }
}
