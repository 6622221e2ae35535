/*
 * Each frame, removes the buildup for each unapplied effect id from every buildup display on
 * affectable entities.
 */
using Common.Extensions;
using Entitas;

namespace CodeBase.Gameplay.EffectProcessing.StatusEffects.View.Systems
{
    public class RemoveUnappliedBuildupDisplaySystem : IExecuteSystem
    {
        private readonly IGroup<EffectEntity> _unappliedEffects;
        private readonly IGroup<GameEntity> _buildupDisplays;

        public RemoveUnappliedBuildupDisplaySystem(GameContext game, EffectContext effects)
        {
            _unappliedEffects = effects.GetGroup(EffectMatcher.UnappliedEffectId);
            _buildupDisplays = game.GetGroup(GameMatcher.AllOf(GameMatcher.BuildupDisplay, GameMatcher.Affectable));
        }
        
        public void Execute()
        {
            // Makes one call per display for each unapplied effect every frame, and does nothing
            // when there are no unapplied effects.
            foreach (EffectEntity unappliedEffect in _unappliedEffects)
            {
                foreach (GameEntity buildupDisplay in _buildupDisplays)
                {
                    // Displays whose object is destroyed or null are skipped rather than called.
                    if (!buildupDisplay.BuildupDisplay.IsDestroyedOrNull())
                        buildupDisplay.BuildupDisplay.RemoveBuildup(unappliedEffect.UnappliedEffectId);
                }
            }
        }
    }
}
