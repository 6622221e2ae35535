/*
 * Tints the cursor shield on each execution from the spam factor on the parry attributes entity:
 * red-tinted once the factor reaches CriticalSpamFactor, white otherwise.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using UnityEngine;
using View.Controllers.HoldingSkills;

namespace Gameplay.Combat.Parry.Systems
{
    public class DisplaySpamPenaltySystem : BufferedExecuteSystem<GameEntity>
    {
        private readonly GameContext _game;
        private readonly IGroup<GameEntity> _parryAttributes;
        private CursorShield _cursorShield;
        private readonly Color _penaltyColor = new Color(1, 0, 0, 0.7f);

        public DisplaySpamPenaltySystem(GameContext game) => 
            _parryAttributes = game.GetGroup(GameMatcher.AllOf(
                GameMatcher.ParryAttributes, 
                GameMatcher.ParrySpamFactor, 
                GameMatcher.ParryWindow));

        public override void Execute()
        {
            foreach (var entity in _parryAttributes)
            {
                float spamFactor = entity.ParrySpamFactor;
                _cursorShield = Assets.CodeBase.Common.Game.CursorShield;
                // Each call moves the colour 75% of the way toward the target, so the tint eases
                // in over a few frames. For example, alpha 1 becomes 1 + (0.7 - 1) * 0.75 = 0.775
                // on the first penalty frame. A factor of exactly 3 already shows red, though
                // SetParryWindowSystem still grants a window at 3.
                _cursorShield.SetColor(spamFactor >= Systems.SetParryWindowSystem.CriticalSpamFactor
                    ? Color.Lerp(_cursorShield.GetColor(), _penaltyColor, 0.75f)
                    : Color.Lerp(_cursorShield.GetColor(), Color.white, 0.75f));
            }
        }
    }
}
