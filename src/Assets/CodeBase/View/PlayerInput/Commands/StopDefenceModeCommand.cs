/*
 * Hero command that takes the hero out of defence mode first, then lowers the shield through
 * HeroDefense.
 */
namespace Assets.CodeBase.View.PlayerInput.Commands
{
    public class StopDefenceModeCommand : IHeroCommand
    {
        public void Execute(global::CodeBase.View.Controllers.Hero.HeroController hero)
        {
            hero.StopDefenceMode();
            hero.HeroDefense.HideShield();
        }
    }
}
