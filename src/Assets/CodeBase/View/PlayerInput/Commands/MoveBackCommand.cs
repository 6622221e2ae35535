/*
 * Hero command that turns the hero back and applies a Back move delta. It does nothing while the
 * player is dead or the hero cannot move.
 */
using CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;

namespace Assets.CodeBase.View.PlayerInput.Commands
{
    public class MoveBackCommand : IHeroCommand
    {
        public void Execute(global::CodeBase.View.Controllers.Hero.HeroController hero)
        {
            if (Player.Get.IsDead || !hero.CanMove)
                return;
            hero.TurnBack();
            hero.DeltaMove(MoveDirection.Back);
        }
    }
}
