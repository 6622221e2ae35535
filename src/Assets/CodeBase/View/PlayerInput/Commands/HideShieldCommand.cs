/*
 * Hero command that lowers the shield by calling the hero's HideShield.
 */
namespace Assets.CodeBase.View.PlayerInput.Commands
{
    public class HideShieldCommand : IHeroCommand
    {
        public void Execute(global::CodeBase.View.Controllers.Hero.HeroController hero) => hero.HideShield();
    }
}
