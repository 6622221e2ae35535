using System;
using UnityEngine;

namespace Common
{
  public static class DelayExtensions
  {
    public static Coroutine WithCoroutineFor(this float seconds, MonoBehaviour runner, Action action) =>
      Delay.WithCoroutineFor(seconds, runner, action);

    /// <summary>
    /// Runs the action next frame on the runner's own coroutine, so it does not run if the runner is
    /// destroyed or disabled first.
    /// </summary>
    public static Coroutine OneFrameWithCoroutine(this MonoBehaviour runner, Action action) =>
      runner.StartCoroutine(OneFrame(action));

    private static System.Collections.IEnumerator OneFrame(Action action)
    {
      yield return null;
      action();
    }
  }
}
