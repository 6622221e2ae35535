/*
 * Hero command that puts the hero into defence mode first, then raises the shield through
 * HeroDefense.
 */
namespace Assets.CodeBase.View.PlayerInput.Commands
{
    public class StartDefenceModeCommand : IHeroCommand
    {
        public void Execute(global::CodeBase.View.Controllers.Hero.HeroController hero)
        {
            hero.StartDefenceMode();
            hero.HeroDefense.BringShield();
        }
    }
}
