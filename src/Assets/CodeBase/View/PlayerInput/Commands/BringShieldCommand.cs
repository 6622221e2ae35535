/*
 * Hero command that raises the shield by calling the hero's BringShield.
 */
namespace Assets.CodeBase.View.PlayerInput.Commands
{
    public class BringShieldCommand : IHeroCommand
    {
        public void Execute(global::CodeBase.View.Controllers.Hero.HeroController hero) => hero.BringShield();
    }
}
