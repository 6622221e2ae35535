/*
 * Runs the location's gameplay systems while the location is active. Enter builds and initializes
 * a LocationFeature. Update executes it and cleans it up each frame unless the game is paused.
 * Exit tears it down and destroys effect entities.
 */
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Common;
using Gameplay;
using Gameplay.Components;
using Infrastructure.EntitySerialization;
using Infrastructure.Injection.Systems;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.Plugins.States;

namespace Infrastructure.States.GameStates
{
    public class LocationLoopState : IGameState, IState, IExitable, IUpdatable
    {
        private readonly ISystemFactory _systemFactory;
        private readonly IEntitySerializationService _entitySerializationService;
        private LocationFeature _systems;
        private readonly GameContext _game;
        private readonly EffectContext _effectContext;
        private readonly AffectionContext _affectionContext;

        public LocationLoopState(ISystemFactory systemFactory, IEntitySerializationService entitySerializationService, GameContext game, EffectContext effectContext, AffectionContext affectionContext)
        {
            _affectionContext = affectionContext;
            _effectContext = effectContext;
            _game = game;
            _systemFactory = systemFactory;
            _entitySerializationService = entitySerializationService;
        }

        public void Enter()
        {
            _systems = _systemFactory.Create<LocationFeature>();
            _systems.Initialize();

            // Resets the static lock hover flag one frame after entry rather than at once.
            Delay.OneFrameWithCoroutine(() => Lock.HasPointerOver = false);
        }

        public void Update()
        {
            // While the game is paused, neither Execute nor Cleanup runs, so the systems make no
            // progress that frame.
            if (_game.isPaused) return;
            
            _systems.Execute();
            _systems.Cleanup();
        }

        public void Exit()
        {
            // Effect data is preserved first, while the entities still exist;
            // LocationEnterState.RefreshEffects later restores it through HydrateFromPreserved.
            _entitySerializationService.PreserveEffectData();
            _systems.DeactivateReactiveSystems();
            _systems.Cleanup();
            _systems?.TearDown();
            _systems = null;
            ClearEffects();
            ClearEffectAffections();

            Lock.HasPointerOver = false;
        }

        private void ClearEffects() => 
            _effectContext.GetEntities().ForEach(x => x.SafeDestroy());

        private void ClearEffectAffections() => 
            _affectionContext.GetEntities().Where(e => !e.hasItemId).ForEach(x => x.SafeDestroy());
    }
}
