/*
 * Two ways to run a callback repeatedly. Tick.After uses a UniRx timer added to
 * Game.CompositeDisposable, so it runs until the Game is disposed and cannot be stopped on its
 * own. Tick.Anew runs a coroutine on Game.Hero and returns a CoroutineTimer whose Stop ends it.
 */
using System;
using System.Collections;
using UniRx;
using UnityEngine;

namespace Assets.CodeBase.Common
{
  public static class Tick
  {
    /// <summary>
    /// onEach first fires after dueTimeSeconds, then every period seconds.
    /// </summary>
    public static void After(float dueTimeSeconds, float period, Action onEach) =>
      Observable
        .Timer(TimeSpan.FromSeconds(dueTimeSeconds), TimeSpan.FromSeconds(period))
        .Subscribe(_ => onEach())
        .AddTo(Game.CompositeDisposable);

    public static CoroutineTimer Anew(float dueTimeSeconds, float period, Action onEach) =>
      new CoroutineTimer(Game.Hero).Start(dueTimeSeconds, period, onEach);
  }
  
  public class CoroutineTimer
  {
    private readonly MonoBehaviour _host;
    private bool _ticking;
    private WaitForSeconds _periodWait;
    private Coroutine _coroutine;

    public CoroutineTimer(MonoBehaviour host) => 
      _host = host;

    public CoroutineTimer Start(float dueTime, float period, Action onEach)
    {
      _ticking = true;
      _coroutine = _host.StartCoroutine(DoStart(dueTime, period, onEach));
      return this;
    }

    /// <summary>
    /// With dueTime 1 and period 0.5, onEach runs at 1, 1.5, 2 and so on. _ticking is only checked
    /// after each call, and Stop also halts the coroutine directly.
    /// </summary>
    public IEnumerator DoStart(float dueTime, float period, Action onEach)
    {
      yield return new WaitForSeconds(dueTime);
      // One WaitForSeconds is created and reused for every period wait.
      _periodWait = new WaitForSeconds(period);
      
      onEach?.Invoke();
      
      do
      {
        yield return _periodWait;
        onEach?.Invoke();
      } while (_ticking);
    }

    public void Stop()
    {
      _ticking = false;
      _host.StopCoroutine(_coroutine);
    }
  }
}
