using System;
using Infrastructure.States;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace Start
{
    /// <summary>
    /// Plays the engine's part: starts the project context, then runs frames until the game quits
    /// (or for the number of frames given as the first argument), printing the log.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int frames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;
            SceneManager.sceneLoaded += (scene, mode) => Debug.Log($"Scene \"{scene.name}\" loaded");

            Host.Start();
            GameStateMachine stateMachine = ProjectContext.Instance.Container.Resolve<GameStateMachine>();
            Type state = null;
            for (int frame = 0; frame < frames && !EngineLoop.QuitRequested; frame++)
            {
                if (stateMachine.ActiveStateType != state)
                {
                    state = stateMachine.ActiveStateType;
                    Debug.Log($"{state?.Name} entered");
                }

                EngineLoop.Frame();
            }
        }
    }
}
