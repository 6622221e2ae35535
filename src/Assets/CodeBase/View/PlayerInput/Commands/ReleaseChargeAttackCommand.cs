/*
 * Hero command that releases a charged attack through the hero's ReleaseCharge.
 */
namespace Assets.CodeBase.View.PlayerInput.Commands
{
    public class ReleaseChargeAttackCommand : IHeroCommand
    {
        public void Execute(global::CodeBase.View.Controllers.Hero.HeroController hero) => hero.ReleaseCharge();
    }
}
