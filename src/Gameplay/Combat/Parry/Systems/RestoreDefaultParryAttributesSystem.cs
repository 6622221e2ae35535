/*
 * When the 2 s Delay set by EnhanceParryAfterSuccessfulOneSystem leaves the parry attributes
 * entity, this resets the window to its default length. It also returns the cursor shield to
 * normal speed.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Entitas;

namespace Gameplay.Combat.Parry.Systems
{
    public class RestoreDefaultParryAttributesSystem : ReactiveSystem<GameEntity>
    {
        public RestoreDefaultParryAttributesSystem(GameContext game) : base(game) { }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) => 
            context.CreateCollector(GameMatcher.Delay.Removed());

        protected override bool Filter(GameEntity entity) => 
            entity.isParryAttributes && !entity.hasDelay && entity.hasParryWindow;

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (GameEntity parryAttributes in entities)
            {
                // Only the window is restored; the spam factor keeps whatever value it holds at
                // this point.
                parryAttributes.ReplaceParryWindow(GameplayConstants.ParryDurationSeconds);
                Assets.CodeBase.Common.Game.CursorShield.SetFast(false);
            }
        }
    }
}
