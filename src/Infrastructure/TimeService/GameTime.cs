/*
 * ITime backed by Unity's Time values, plus a one-shot UniRx timer that calls back after a delay.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Infrastructure.TimeService;
using System;
using UniRx;
using UnityEngine;

namespace Infrastructure.TimeService
{
  public class GameTime : ITime
  {
    public float Current => GetTime();
    public float DeltaTime => UnityEngine.Time.deltaTime;
    public float FixedDeltaTime => UnityEngine.Time.fixedDeltaTime;

    public float GetTime()
    {
      return UnityEngine.Time.time;
    }

    public void TimerFor(float seconds, Action onElapsed)
    {
      // The subscription is added to Game.CompositeDisposable, so disposing that collection before
      // the delay ends cancels the callback.
      Observable
        .Timer(TimeSpan.FromSeconds(seconds))
        .Subscribe(_ =>
        {
          onElapsed?.Invoke();
        })
        .AddTo(Game.CompositeDisposable);
    }
  }
}
