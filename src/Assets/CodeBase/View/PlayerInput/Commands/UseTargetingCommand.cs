/*
 * Hero command that applies the hero's currently selected targeting through UseSelectedTargeting.
 */
namespace Assets.CodeBase.View.PlayerInput.Commands
{
    public class UseTargetingCommand : IHeroCommand
    {
        public void Execute(global::CodeBase.View.Controllers.Hero.HeroController hero) => hero.UseSelectedTargeting();
    }
}
