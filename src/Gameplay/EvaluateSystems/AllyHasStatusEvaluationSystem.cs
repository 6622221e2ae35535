/*
 * Answers whether the ally standing at one configured position carries a given status, optionally
 * counting it only when it came from a specific effect type. It scans the live group of affectable
 * monsters that have ally positions.
 */
using CodeBase.Gameplay.Bosses.Common.Summon;
using Entitas;
using Gameplay.EffectProcessing.Common;
using Common.Evaluation;
using Assets.CodeBase.StaticData.EntityIds;

namespace Gameplay.EvaluateSystems
{
    public class AllyHasStatusEvaluationSystem : IEvaluateSystem<bool>
    {
        private readonly IGroup<GameEntity> _allies;

        private ActiveTeleportPointEvaluationSystem _evaluateTeleportPoint;
        private readonly EffectTypeId _effectTypeId;
        private readonly AllyPosition _allyPosition;
        private readonly EffectTypeId _appliedBy;

        public AllyHasStatusEvaluationSystem(
            GameContext game,
            AllyPosition allyPosition,
            EffectTypeId effectTypeId,
            EffectTypeId appliedBy)
        {
            _appliedBy = appliedBy;
            _allyPosition = allyPosition;
            _effectTypeId = effectTypeId;
            // The group is created once and kept up to date by Entitas, so each Evaluate sees the
            // current set of allies.
            _allies = game.GetGroup(GameMatcher.AllOf(
                GameMatcher.AllyPosition,
                GameMatcher.GameMonster,
                GameMatcher.Affectable));
        }

        public bool Evaluate()
        {
            // Only the first ally at the configured position is checked, since both branches
            // return; if no ally stands there, the result is false.
            foreach (var ally in _allies)
            {
                if (ally.AllyPosition != _allyPosition)
                    continue;

                // EffectTypeId.None means any source counts.
                if (_appliedBy != EffectTypeId.None)
                    return ally.Affectable.HasStatus(_effectTypeId, _appliedBy);

                return ally.Affectable.HasStatus(_effectTypeId);
            }

            return false;
        }
    }
}
