/*
 * First game state. It caps the frame rate at 120, warms up shaders, loads the Main scene, then
 * resets all entity contexts and only after that enters SplashscreenState.
 */
using CodeBase.View.TechArt.WarmUlp;
using Assets.Plugins.States;
using UnityEngine;

namespace Infrastructure.States.GameStates
{
    public class BootstrapState : IGameState, IState
    {
        private const string Main = "Main";

        private readonly GameStateMachine _stateMachine;
        private readonly Contexts _contexts;
        private readonly SceneLoader _sceneLoader;
        private readonly WarmUpShadersService _warmUpShaderVarsService;

        public BootstrapState(SceneLoader sceneLoader, GameStateMachine stateMachine, Contexts contexts,
            WarmUpShadersService warmUpShaderVarsService)
        {
            _sceneLoader = sceneLoader;
            _stateMachine = stateMachine;
            _contexts = contexts;
            _warmUpShaderVarsService = warmUpShaderVarsService;
        }

        public void Enter()
        {
            Application.targetFrameRate = 120;
            _warmUpShaderVarsService.WarmUp();
            // The promise chain fixes the order, so the contexts are reset only after the scene
            // has loaded. Done ends the chain, so the next state is entered only if both the load
            // and the reset succeed.
            _sceneLoader.Load(Main).Then(ResetEntities).Done(EnterMainMenu);
        }

        private void EnterMainMenu() =>
            _stateMachine.Enter<SplashscreenState>();

        private void ResetEntities() =>
            _contexts.Reset();


        public void Exit()
        {
        }
    }
}
