/*
 * Empty marker interface; it declares no members for implementers to provide.
 */
namespace CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract
{
    public interface IHeroAttackState
    {
    }
}
