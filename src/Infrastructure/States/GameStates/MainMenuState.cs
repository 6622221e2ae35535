/*
 * Turns off every post-processing feature and then loads the scene named Main Menu; leaving the
 * state does nothing.
 */
using Data.Services;
using Sound;
using View.TechArt.PostProcessing;
using Assets.Plugins.States;

namespace Infrastructure.States.GameStates
{
    public class MainMenuState : IGameState, IState, IExitable
    {
        private const string SceneName = "Main Menu";
        private readonly SceneLoader _sceneLoader;
        private readonly IPostProcessServices _postProcess;

        public MainMenuState(SceneLoader sceneLoader, IPostProcessServices postProcess)
        {
            _sceneLoader = sceneLoader;
            _postProcess = postProcess;
        }

        public void Enter()
        {
            _postProcess.DisableAllPostProcessingFeatures();
            // Done with no handler closes the load promise, and nothing here waits for the load to
            // finish.
            _sceneLoader.Load(SceneName).Done();
        }

        public void Exit()
        {
        }
    }
}
