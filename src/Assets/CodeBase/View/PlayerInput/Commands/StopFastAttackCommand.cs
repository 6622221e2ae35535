/*
 * Hero command that ends the hero's fast attack by calling StopAttacking.
 */
namespace Assets.CodeBase.View.PlayerInput.Commands
{
    public class StopFastAttackCommand : IHeroCommand
    {
        public void Execute(global::CodeBase.View.Controllers.Hero.HeroController hero) => hero.StopAttacking();
    }
}
