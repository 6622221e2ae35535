/*
 * Ends the riposte view when a stagger wears off. Once no entity is both Staggered and Affectable,
 * the player's riposte flag is cleared, the camera zooms out and the deep water sound effect is
 * turned off. This undoes what StartWatchRiposteSystem set up.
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
    public class EndWatchRiposteSystem : ReactiveSystem<GameEntity>
    {
        private readonly ISoundService _soundService;
        private readonly LazyResolve<CameraController> _cameras;
        private readonly LazyResolve<Player> _player;
        private readonly IGroup<GameEntity> _activeRiposteTargets;
        
        public EndWatchRiposteSystem(GameContext game, 
            ISoundService soundService, 
            LazyResolve<CameraController> cameras,
            LazyResolve<Player> player) : base(game)
        {
            _soundService = soundService;
            _cameras = cameras;
            _player = player;

            _activeRiposteTargets = game.GetGroup(GameMatcher.AllOf(
                GameMatcher.Staggered, GameMatcher.Affectable));
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) => 
            context.CreateCollector(GameMatcher.Staggered.Removed());

        /// <summary>
        /// Keeps entities that still exist without Staggered. The batch contents are not read
        /// afterwards; only the count of the remaining group decides.
        /// </summary>
        protected override bool Filter(GameEntity entity) => !entity.isStaggered;

        protected override void Execute(List<GameEntity> entities)
        {
            // While any other staggered target remains, the view stays on, so ending one of two
            // staggers changes nothing.
            if (_activeRiposteTargets.count == 0)
            {
                _player.Value.State.HasActiveRiposte = false;
                _cameras.Value.ZoomOut();
                _soundService.DectivateDeepWaterEffect();
            }
        }
    }
}
