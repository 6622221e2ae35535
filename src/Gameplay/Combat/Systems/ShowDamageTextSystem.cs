/*
 * Shows a floating damage number for each reduced damage entity, raised above the hit point and
 * marked critical for riposte hits. Only entities with an Element component appear here, while
 * ReduceDamageByStatsSystem also handles damage without one.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.View.Controllers.Hero;
using Entitas;
using Infrastructure.Injection;
using Mechanics;
using UnityEngine;
using View.SceneText;

namespace Gameplay.Combat.Systems
{
    public class ShowDamageTextSystem : IExecuteSystem
    {
        private readonly IGroup<GameEntity> _damages;
        private readonly SceneTextMaker _textMaker;
        private LazyResolve<HeroController> _hero;

        public ShowDamageTextSystem(GameContext game, SceneTextMaker textMaker, LazyResolve<HeroController> hero)
        {
            _hero = hero;
            _textMaker = textMaker;

            _damages = game.GetGroup(GameMatcher.AllOf(
                GameMatcher.DamageAfterReductions,
                GameMatcher.Origin,
                GameMatcher.WorldPosition,
                GameMatcher.Element,
                GameMatcher.Target,
                GameMatcher.Producer));
        }

        public void Execute()
        {
            foreach (GameEntity damageEntity in _damages)
            {
                // Targets whose appearance hides damage values, and damage flagged ValueHidden,
                // are skipped.
                if (damageEntity.Target.Appearance.DamageValuesHidden || damageEntity.isValueHidden)
                    continue;

                IAffectable target = damageEntity.Target;
                bool isHero = target == _hero.Value.Affectable;
                // Zero or negative damage on the hero is not shown, while the same amount on any
                // other target still is.
                if (isHero && damageEntity.DamageAfterReductions <= 0)
                    continue;

                _textMaker.Damage(
                    worldPosition: damageEntity.WorldPosition.AddY(OffsetByOrigin(damageEntity)),
                    damage: damageEntity.DamageAfterReductions,
                    dmgElement: damageEntity.Element,
                    maxTargetHp: target.MaxHp.Effective,
                    critical: damageEntity.Origin.IsRiposte(),
                    targetIsHero: isHero);
            }
        }

        /// <summary>
        /// Riposte numbers sit 1.4 units above the hit point and all others 0.4, so the two kinds
        /// appear at different heights.
        /// </summary>
        private static float OffsetByOrigin(GameEntity damageEntity) =>
            damageEntity.Origin.IsRiposte()
                ? 1.4f
                : 0.4f;
    }
}
