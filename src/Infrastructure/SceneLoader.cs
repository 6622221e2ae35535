/*
 * Loads a scene by name in a coroutine and reports on it through a promise that carries progress
 * and resolves when loading ends. Load marks the start on the observer, hands the coroutine to the
 * runner and returns the promise at once, before any loading happens.
 */
using Assets.CodeBase.Infrastructure;
using Infrastructure.Bootstrap;
using RSG;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Infrastructure
{
  public class SceneLoader
  {
    private readonly ICoroutineRunner _coroutineRunner;
    private readonly SceneReadyObserver _observer;

    public SceneLoader(ICoroutineRunner coroutineRunner, SceneReadyObserver observer)
    {
      _coroutineRunner = coroutineRunner;
      _observer = observer;
    }

    public IPromise Load(string name)
    {
      _observer.MarkLoadStart();   
      Promise proceed = new Promise();

      _coroutineRunner.StartCoroutine(LoadScene(name, proceed));

      return proceed;
    }

    private IEnumerator LoadScene(string nextScene, Promise promise)
    {
      // If the requested scene is already active, nothing loads: progress is reported as 1 and the
      // promise resolves in the same step.
      if (SceneManager.GetActiveScene().name == nextScene)
      {
        promise.ReportProgress(progress: 1);
        promise.Resolve();
        yield break;
      }

      AsyncOperation waitNextScene = SceneManager.LoadSceneAsync(nextScene);

      while (!waitNextScene.isDone)
      {
        // Progress is sampled once per frame until the operation reports done.
        promise.ReportProgress(waitNextScene.progress);
        yield return null;
      }

      promise.Resolve();
    }
  }
}
