/*
 * Builds the register StateFactory uses to create game states by type. Each entry maps a state
 * type to a lambda that resolves that type from the Zenject container.
 */
using System;
using System.Collections.Generic;
using Assets.Plugins.States;
using CodeBase.Infrastructure.States.GameStates;
using Zenject;

namespace Infrastructure.States.GameStates
{
    public class GameStateFactory : StateFactory
    {
        public GameStateFactory(DiContainer container) : base(container) { }

        /// <summary>
        /// Resolution happens inside each lambda, so no state is built when the register is made,
        /// only when its delegate is called. Whether repeated calls return new or shared instances
        /// depends on how each type is bound in the container. A state type without an entry here
        /// is not in the register.
        /// </summary>
        protected override Dictionary<Type, Func<IExitable>> BuildStatesRegister(DiContainer container) =>
            new Dictionary<Type, Func<IExitable>>
            {
                [typeof(BootstrapState)] = () => container.Resolve<BootstrapState>(),

                [typeof(LocationLoopState)] = () => container.Resolve<LocationLoopState>(),
                [typeof(LoadProgressState)] = () => container.Resolve<LoadProgressState>(),
                [typeof(LoadSceneState)] = () => container.Resolve<LoadSceneState>(),
                [typeof(BlackoutState)] = () => container.Resolve<BlackoutState>(),
                [typeof(CinematicBlackoutState)] = () => container.Resolve<CinematicBlackoutState>(),
                [typeof(SplashscreenState)] = () => container.Resolve<SplashscreenState>(),
                [typeof(LocationEnterState)] = () => container.Resolve<LocationEnterState>(),
                [typeof(LocationEnterViaPortalState)] = () => container.Resolve<LocationEnterViaPortalState>(),
                [typeof(MainMenuState)] = () => container.Resolve<MainMenuState>(),
                [typeof(IntroState)] = () => container.Resolve<IntroState>(),
                [typeof(RestartGameState)] = () => container.Resolve<RestartGameState>(),
                [typeof(HardReloadGameState)] = () => container.Resolve<HardReloadGameState>(),
                [typeof(CreditsState)] = () => container.Resolve<CreditsState>(),
            };
    }
}
