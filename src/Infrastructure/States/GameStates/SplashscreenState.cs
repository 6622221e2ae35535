/*
 * Loads the Splashscreen scene on entry and does nothing on exit.
 */
using Data.Progress;
using Data.Services;
using Infrastructure.Injection;
using RSG;
using UnityEngine;
using View.Controllers.Menus.StatsOverview;
using Assets.CodeBase.View.Controllers.Menus.Systems;
using Assets.CodeBase.View.Controllers.Menus.Systems.MapIntro;
using Assets.Plugins.States;

namespace Infrastructure.States.GameStates
{
    public class SplashscreenState : IGameState, IState, IExitable
    {
        private const string SplashscreenSceneName = "Splashscreen";
        private readonly SceneLoader _sceneLoader;

        public SplashscreenState(SceneLoader sceneLoader)
        {
            _sceneLoader = sceneLoader;
        }

        /// <summary>
        /// The promise that Load returns is discarded, so nothing in this state runs after the load
        /// completes.
        /// </summary>
        public void Enter() => _sceneLoader.Load(SplashscreenSceneName);
        public void Exit() { }
    }
}
