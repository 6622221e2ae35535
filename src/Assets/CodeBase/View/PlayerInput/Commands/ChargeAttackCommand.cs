/*
 * Hero command that starts charging an attack through the hero's Charge.
 */
namespace Assets.CodeBase.View.PlayerInput.Commands
{
    public class ChargeAttackCommand : IHeroCommand
    {
        public void Execute(global::CodeBase.View.Controllers.Hero.HeroController hero) => hero.Charge();
    }
}
