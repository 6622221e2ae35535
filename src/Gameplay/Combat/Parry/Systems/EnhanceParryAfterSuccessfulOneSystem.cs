/*
 * Rewards each parry effect by relaxing the parry attributes. The spam factor drops to 1, the
 * window becomes 0.24 s, a 2 s Delay is set on the attributes entity and the cursor shield
 * switches to fast mode. RestoreDefaultParryAttributesSystem restores the window when that Delay
 * is removed.
 */
using System.Collections.Generic;
using Entitas;
using static Assets.CodeBase.Common.Game;

namespace Gameplay.Combat.Parry.Systems
{
    public class EnhanceParryAfterSuccessfulOneSystem : ReactiveSystem<EffectEntity>
    {
        private readonly GameContext _game;
        private const float EnhancedParryWindowSeconds = 0.24F;
        private const float EnhancedParryDuration = 2f;

        public EnhanceParryAfterSuccessfulOneSystem(EffectContext effects, GameContext game) : base(effects) =>
            _game = game;

        protected override ICollector<EffectEntity> GetTrigger(IContext<EffectEntity> context) => 
            context.CreateCollector(EffectMatcher.Parry.Added());

        protected override bool Filter(EffectEntity entity) => 
            entity.isParry;

        protected override void Execute(List<EffectEntity> parries)
        {
            foreach (var parry in parries)
            {
                _game
                    .parryAttributesEntity.ReplaceParrySpamFactor(1f)
                        .ReplaceDelay(EnhancedParryDuration)
                        .ReplaceParryWindow(EnhancedParryWindowSeconds);

                CursorShield.SetFast(true);
            }
        }
    }
}
