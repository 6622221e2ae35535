/*
 * Makes a coroutine yield until the named scene is valid and loaded, or until the timeout in
 * real-time seconds since construction has passed. TimedOut afterwards tells which ended the wait.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Tools.CustomYieldI
{
    /// <summary>
    /// let's the coroutine wait until a scene is loaded.
    /// </summary>
    public class WaitForSceneLoaded : CustomYieldInstruction
    {
        public bool TimedOut
        {
            get { return _timedOut;}
        }

        readonly string _sceneName;
        readonly float _timeout;
        readonly float _startTime;
        bool _timedOut = false;

        public override bool keepWaiting
        {
            get { 
                Scene newScene = UnityEngine.SceneManagement.SceneManager.GetSceneByName(_sceneName);
                bool isComplete = newScene.IsValid() && newScene.isLoaded;
                // realtimeSinceStartup ignores timeScale. Once set, the flag stays true, and it
                // can be set even on the check where the scene finished loading.
                if (Time.realtimeSinceStartup - _startTime >= _timeout) _timedOut = true;
                return !isComplete && !_timedOut; 
            }
        }

        public WaitForSceneLoaded(string sceneName, float timeout = 10)
        {
            _sceneName = sceneName;
            _timeout = timeout;
            _startTime = Time.realtimeSinceStartup;
        }
    }
}
