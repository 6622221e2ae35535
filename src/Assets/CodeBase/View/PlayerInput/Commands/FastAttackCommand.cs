/*
 * Hero command that starts the hero's fast attack by calling StartAttacking.
 */
namespace Assets.CodeBase.View.PlayerInput.Commands
{
    public class FastAttackCommand : IHeroCommand
    {
        public void Execute(global::CodeBase.View.Controllers.Hero.HeroController hero) => hero.StartAttacking();
    }
}
