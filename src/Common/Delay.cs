/*
 * Offers two ways to wait. The For and OneFrame forms create a delayed game entity through
 * CreateEntity, while the WithCoroutine forms start Unity coroutines, on the shared Delay object
 * unless a runner is passed. Promise forms resolve when the wait ends, and Action forms run the
 * action instead. Terminate stops a coroutine only on the shared object, so it does not stop one
 * started on a runner.
 */
using System;
using System.Collections;
using Assets.Entitas;
using CodeBase.Common;
using RSG;
using UnityEngine;

namespace Common
{
  /// <summary>
  /// Delayed calls. For and OneFrame go through delayed game entities; the WithCoroutine forms run
  /// coroutines on one shared object, created on first use and destroyed by DestroyInstance.
  /// </summary>
  public class Delay : MonoBehaviour
  {
    private static Delay _instance;

    /// <summary>
    /// Unity's overloaded != treats a destroyed instance as missing, so the first use after
    /// destruction builds a new GameObject.
    /// </summary>
    private static Delay Instance =>
      _instance != null ? _instance : _instance = new GameObject(nameof(Delay)).AddComponent<Delay>();

    public static DelayToken For(float seconds, Action action) =>
      new DelayToken(seconds, action);

    public static IPromise For(float seconds) =>
      For(seconds, out GameEntity _);

    /// <summary>
    /// The entity is handed out so the caller can keep hold of it; the promise resolves through the
    /// entity's action.
    /// </summary>
    public static IPromise For(float seconds, out GameEntity delayEntity)
    {
      var promise = new Promise();
      delayEntity = CreateEntity.AsDelayedFor(seconds, promise.Resolve);
      return promise;
    }

    /// <summary>
    /// Reports the elapsed part of the delay, 0..1, every frame until it fires.
    /// </summary>
    public static IPromise WithReportFor(float seconds)
    {
      var promise = new Promise();
      GameEntity delayed = CreateEntity.AsReportingDelayedFor(seconds, promise.Resolve);
      // Progress runs on the shared object, so it stops being reported if DestroyInstance runs
      // before the delay ends.
      Instance.StartCoroutine(ReportProgress(delayed, promise));
      return promise;
    }

    public static void OneFrame(Action action) =>
      CreateEntity.AsDelayedForFrames(1, action);

    public static Coroutine OneFrameWithCoroutine(Action action) =>
      Instance.StartCoroutine(OneFrameRoutine(action));

    public static IPromise WithCoroutineFor(float seconds) =>
      WithCoroutineFor(seconds, out Coroutine _);

    /// <summary>
    /// Passing the returned coroutine to Terminate cancels the wait, and the promise then stays
    /// pending.
    /// </summary>
    public static IPromise WithCoroutineFor(float seconds, out Coroutine coroutine)
    {
      var promise = new Promise();
      coroutine = Instance.StartCoroutine(WaitRoutine(seconds, promise.Resolve));
      return promise;
    }

    public static IPromise WithCoroutineFor(float seconds, MonoBehaviour runner)
    {
      var promise = new Promise();
      runner.StartCoroutine(WaitRoutine(seconds, promise.Resolve));
      return promise;
    }

    public static Coroutine WithCoroutineFor(float seconds, Action action) =>
      Instance.StartCoroutine(WaitRoutine(seconds, action));

    /// <summary>
    /// The coroutine runs on the given object, so it stops when that object is destroyed or
    /// disabled.
    /// </summary>
    public static Coroutine WithCoroutineFor(float seconds, MonoBehaviour runner, Action action) =>
      runner.StartCoroutine(WaitRoutine(seconds, action));

    /// <summary>
    /// Null is ignored, so a handle that was never set can be passed.
    /// </summary>
    public static void Terminate(Coroutine coroutine)
    {
      if (coroutine != null)
        Instance.StopCoroutine(coroutine);
    }

    public static void DestroyInstance()
    {
      if (_instance != null)
        Destroy(_instance.gameObject);

      // Cleared even when the object is already gone, so the next use of Instance makes a fresh
      // one.
      _instance = null;
    }

    private static IEnumerator WaitRoutine(float seconds, Action action)
    {
      // WaitForSeconds uses scaled time: it stretches with Time.timeScale and does not end while
      // that is 0.
      yield return new WaitForSeconds(seconds);
      action();
    }

    private static IEnumerator OneFrameRoutine(Action action)
    {
      yield return null;
      action();
    }

    private static IEnumerator ReportProgress(GameEntity delayed, Promise promise)
    {
      // Stops once the promise settles or the entity's Delay is removed.
      while (promise.CurState == PromiseState.Pending && delayed.hasDelay)
      {
        // Delay counts down toward 0, so with a 2 s DelayDuration and 0.5 s left this reports 1 -
        // 0.5/2 = 0.75.
        promise.ReportProgress(1 - delayed.Delay / delayed.DelayDuration);
        yield return null;
      }
    }
  }
}
