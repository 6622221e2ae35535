/*
 * A single command that is applied to a HeroController when executed.
 */
using CodeBase.View.Controllers.Hero;

namespace Assets.CodeBase.View.PlayerInput.Commands
{
    public interface IHeroCommand
    {
        void Execute(HeroController hero);
    }
}
