// Working replacement of UniRx (written from the calls in src/): hands the work on to System.Reactive, timed on the engine's frames.
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using UnityEngine;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    /// <summary>
    /// Unlike UniRx's class, it has no Remove, Clear or Count, so an item stays held until Dispose.
    /// </summary>
    public class CompositeDisposable : IDisposable
    {
        private readonly List<IDisposable> _items = new List<IDisposable>();
        private bool _disposed;

        // An item added after Dispose is disposed at once.
        public void Add(IDisposable item)
        {
            if (_disposed)
                item.Dispose();
            else
                _items.Add(item);
        }

        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            IDisposable[] items = _items.ToArray();
            _items.Clear();
            foreach (IDisposable item in items)
                item.Dispose();
        }
    }

    // Holds a value and tells subscribers its current value, then every change.
    public class ReactiveProperty<T> : IObservable<T>, IDisposable
    {
        private readonly Subject<T> _changes = new Subject<T>();
        private T _value;

        public ReactiveProperty()
        {
        }

        public ReactiveProperty(T initialValue)
        {
            _value = initialValue;
        }

        public T Value
        {
            get => _value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value))
                    return;

                _value = value;
                _changes.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            observer.OnNext(_value);
            return _changes.Subscribe(observer);
        }

        // Completes the subscribers; later changes reach no one.
        public void Dispose()
        {
            _changes.OnCompleted();
        }
    }

    public class FloatReactiveProperty : ReactiveProperty<float>
    {
        public FloatReactiveProperty()
        {
        }

        public FloatReactiveProperty(float initialValue) : base(initialValue)
        {
        }
    }

    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }

        // Disposed when the component's GameObject is destroyed (at once if it already is).
        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
        {
            if (component == null)
            {
                disposable.Dispose();
                return disposable;
            }

            DestroyTrigger.Of(component.gameObject).Disposables.Add(disposable);
            return disposable;
        }
    }

    public static class ObservableExtensions
    {
        // Used where a file imports UniRx but not System; where both are imported, System.Reactive's
        // Subscribe (no optional argument) is the better match and is taken instead.
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError = null)
        {
            return onError == null ? System.ObservableExtensions.Subscribe(source, onNext) : System.ObservableExtensions.Subscribe(source, onNext, onError);
        }
    }

    public static class Observable
    {
        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return Rx.Timer(dueTime, EngineScheduler.Instance);
        }

        public static IObservable<long> Timer(TimeSpan dueTime, TimeSpan period)
        {
            return Rx.Timer(dueTime, period, EngineScheduler.Instance);
        }

        public static IObservable<long> Interval(TimeSpan period)
        {
            return Rx.Interval(period, EngineScheduler.Instance);
        }

        // Emits the frame number on every frame's Update.
        public static IObservable<long> EveryUpdate()
        {
            // Unlike UniRx, whose values count up from 0 for each subscription, every subscriber
            // here gets the engine's Time.frameCount, so two subscribers see the same number in
            // the same frame.
            return EngineScheduler.Instance.Updates;
        }

        public static IObservable<long> EveryFixedUpdate()
        {
            return EngineScheduler.Instance.FixedUpdates;
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Rx.Where(source, predicate);
        }

        public static IObservable<T> Throttle<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return Rx.Throttle(source, dueTime, EngineScheduler.Instance);
        }

        public static IObservable<IList<T>> Buffer<T>(this IObservable<T> source, TimeSpan timeSpan)
        {
            return Rx.Buffer(source, timeSpan, EngineScheduler.Instance);
        }

        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return Rx.Delay(source, dueTime, EngineScheduler.Instance);
        }

        public static IObservable<T> TakeUntil<T, TOther>(this IObservable<T> source, IObservable<TOther> other)
        {
            return Rx.TakeUntil(source, other);
        }

        // Subscribes again each time the source completes, until the component's GameObject is destroyed.
        public static IObservable<T> RepeatUntilDestroy<T>(this IObservable<T> source, Component target)
        {
            if (target == null)
                return Rx.Empty<T>();

            return Rx.TakeUntil(Rx.Repeat(source), DestroyTrigger.Of(target.gameObject).Destroyed);
        }
    }

    // Runs Rx's timed work by the engine's game time (Time.time), on the hidden runner's Update.
    internal class EngineScheduler : IScheduler
    {
        public static readonly EngineScheduler Instance = new EngineScheduler();

        private static readonly DateTimeOffset Epoch = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);

        private readonly List<Item> _queue = new List<Item>();
        private readonly Subject<long> _updates = new Subject<long>();
        private readonly Subject<long> _fixedUpdates = new Subject<long>();
        private EngineSchedulerRunner _runner;

        private class Item
        {
            public DateTimeOffset Due;
            public Action Run;
            public bool Cancelled;
        }

        public IObservable<long> Updates
        {
            get
            {
                EnsureRunner();
                return _updates;
            }
        }

        public IObservable<long> FixedUpdates
        {
            get
            {
                EnsureRunner();
                return _fixedUpdates;
            }
        }

        public DateTimeOffset Now => Epoch + TimeSpan.FromSeconds(Time.time);

        public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
        {
            return Schedule(state, Now, action);
        }

        public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            return Schedule(state, Now + dueTime, action);
        }

        public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            EnsureRunner();
            var inner = new SingleAssignmentDisposable();
            var item = new Item { Due = dueTime };
            item.Run = () => inner.Disposable = action(this, state);
            _queue.Add(item);
            return Disposable.Create(() =>
            {
                item.Cancelled = true;
                inner.Dispose();
            });
        }

        internal void Update()
        {
            // Work scheduled while running, if already due, runs in the same pass.
            while (true)
            {
                DateTimeOffset now = Now;
                Item next = null;
                foreach (Item item in _queue)
                {
                    if (item.Due <= now && (next == null || item.Due < next.Due))
                        next = item;
                }

                if (next == null)
                    break;

                _queue.Remove(next);
                if (!next.Cancelled)
                    next.Run();
            }

            _updates.OnNext(Time.frameCount);
        }

        internal void FixedUpdate()
        {
            // Sends Time.frameCount rather than UniRx's per-subscription counter, so two fixed
            // steps run in frame 120 both emit 120.
            _fixedUpdates.OnNext(Time.frameCount);
        }

        private void EnsureRunner()
        {
            if (_runner != null)
                return;

            var host = new GameObject("~UniRxScheduler");
            UnityEngine.Object.DontDestroyOnLoad(host);
            _runner = host.AddComponent<EngineSchedulerRunner>();
        }
    }

    internal class EngineSchedulerRunner : MonoBehaviour
    {
        private void Update()
        {
            EngineScheduler.Instance.Update();
        }

        private void FixedUpdate()
        {
            EngineScheduler.Instance.FixedUpdate();
        }
    }

    // Tells when its GameObject is destroyed and disposes what was added to it.
    internal class DestroyTrigger : MonoBehaviour
    {
        private readonly Subject<System.Reactive.Unit> _destroyed = new Subject<System.Reactive.Unit>();
        public readonly CompositeDisposable Disposables = new CompositeDisposable();

        public IObservable<System.Reactive.Unit> Destroyed => _destroyed;

        public static DestroyTrigger Of(GameObject gameObject)
        {
            DestroyTrigger trigger = gameObject.GetComponent<DestroyTrigger>();
            return trigger != null ? trigger : gameObject.AddComponent<DestroyTrigger>();
        }

        private void OnDestroy()
        {
            _destroyed.OnNext(System.Reactive.Unit.Default);
            _destroyed.OnCompleted();
            Disposables.Dispose();
        }
    }
}
