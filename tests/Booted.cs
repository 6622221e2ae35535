using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace Game.Tests
{
    /// <summary>
    /// The game as the start program runs it: the project context installed once per test run, with
    /// its saves and settings in a folder of its own.
    /// </summary>
    public static class Booted
    {
        private static readonly Lazy<DiContainer> Project = new Lazy<DiContainer>(() =>
        {
            SceneManager.sceneLoaded += (scene, mode) => LoadedScenes.Add(scene.name);
            Start.Host.Start();
            return ProjectContext.Instance.Container;
        });

        static Booted()
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH",
                Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
            // The same rolls on every run, so a run that passes once passes again.
            UnityEngine.Random.InitState(1);
        }

        /// <summary>
        /// The scenes loaded since the start, in order.
        /// </summary>
        public static readonly List<string> LoadedScenes = new List<string>();

        public static DiContainer Container
        {
            get
            {
                EngineLoop.UseThisThread();
                return Project.Value;
            }
        }

        public static T Resolve<T>() => Container.Resolve<T>();

        public static void RunFramesUntil(Func<bool> condition, int maxFrames = 600)
        {
            _ = Container;
            for (int frame = 0; frame < maxFrames && !condition(); frame++)
                EngineLoop.Frame();
        }

        public static void RunFrames(int frames)
        {
            _ = Container;
            for (int frame = 0; frame < frames; frame++)
                EngineLoop.Frame();
        }
    }
}
