/*
 * Begins the riposte view when an entity with an appearance becomes staggered. The player's
 * riposte flag is set, the camera zooms to that entity and the deep water sound effect starts.
 * EndWatchRiposteSystem reverses all three.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Sound;
using Assets.CodeBase.View.Controllers.MainCamera;
using Entitas;
using Infrastructure.Injection;

namespace Gameplay.Combat.Parry.Systems
{
    public class StartWatchRiposteSystem : ReactiveSystem<GameEntity>
    {
        private readonly ISoundService _soundService;
        private readonly LazyResolve<CameraController> _cameras;
        private readonly LazyResolve<Player> _player;

        public StartWatchRiposteSystem(GameContext game, 
            ISoundService soundService, 
            LazyResolve<CameraController> cameras,
            LazyResolve<Player> player) : base(game)
        {
            _soundService = soundService;
            _cameras = cameras;
            _player = player;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) => 
            context.CreateCollector(GameMatcher.Staggered.Added());

        /// <summary>
        /// Staggered entities without Appearance are skipped, because the zoom needs their
        /// transform.
        /// </summary>
        protected override bool Filter(GameEntity entity) => 
            entity.isStaggered && entity.hasAppearance;

        protected override void Execute(List<GameEntity> entities)
        {
            // With several staggers in one batch, the camera ends on the last entity in the list,
            // and the sound effect is activated once per entity.
            foreach (GameEntity entity in entities)
            {
                _player.Value.State.HasActiveRiposte = true;
                _cameras.Value.ZoomToTarget(entity.Appearance.transform);
                _soundService.ActivateDeepWaterEffect();
            }
        }
    }
}
