/*
 * Hero command whose Execute does nothing, for use where a command is required but no action
 * should run.
 */
namespace Assets.CodeBase.View.PlayerInput.Commands
{
    public class NullCommand : IHeroCommand
    {
        public void Execute(global::CodeBase.View.Controllers.Hero.HeroController hero)
        {
        }
    }
}
