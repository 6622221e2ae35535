/*
 * Drives the game state machine. Entrypoint reloads saved progress on every call except the first.
 * Endpoint restarts the game and yields until the Main scene has loaded, then waits one more
 * second.
 */
using System.Collections;
using CodeBase.Infrastructure.States.GameStates;
using Infrastructure.States;
using Infrastructure.States.GameStates;
using Tools.CustomYieldI;
using UnityEngine;

namespace CodeBase.Infrastructure.Tests
{
    public class PlayTestSceneLoader
    {
        private const string Main = "Main";
        private readonly GameStateMachine _gameStateMachine;
        private bool _firstLoadComplete;

        public PlayTestSceneLoader(GameStateMachine gameStateMachine)
        {
            _gameStateMachine = gameStateMachine;
        }

        public void Entrypoint()
        {
            // The first call only records that the initial load has happened, so the state machine
            // is not re-entered at startup.
            if (_firstLoadComplete)
                _gameStateMachine.Enter<LoadProgressState>();
            else
                _firstLoadComplete = true;
        }

        public IEnumerator Endpoint()
        {
            _gameStateMachine.Enter<RestartGameState>();
            yield return WaitForSceneLoadedAndOneSecond(Main);
        }

        private IEnumerator WaitForSceneLoadedAndOneSecond(string sceneName)
        {
            yield return new WaitForSceneLoaded(sceneName, 10f);
            yield return new WaitForSeconds(1f);
        }
    }
}
