/*
 * Hero command that fires the dodge spell through the hero's HeroDefense.
 */
namespace Assets.CodeBase.View.PlayerInput.Commands
{
    public class DodgeCommand : IHeroCommand
    {
        public void Execute(global::CodeBase.View.Controllers.Hero.HeroController hero) => hero.HeroDefense.ActivateDodgeSpell();
    }
}
