// Working replacement of RSG promises (written from the calls in src/): promise of a value.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RSG
{
    public interface IPromise<TPromised>
    {
        IPromise Then(Action<TPromised> onResolved);
        IPromise Then(Func<TPromised, IPromise> onResolved);
        IPromise<TConverted> Then<TConverted>(Func<TPromised, IPromise<TConverted>> onResolved);
        IPromise<TConverted> Then<TConverted>(Func<TPromised, TConverted> transform);
        void Done();
        void Done(Action<TPromised> onResolved);
    }

    internal interface ISettleable<TPromised>
    {
        void OnSettled(Action<TPromised> onResolved, Action<Exception> onRejected);
    }

    /// <summary>
    /// This stub's promise of a value has no Progress or ReportProgress, which RSG's generic
    /// promise offers.
    /// </summary>
    public class Promise<TPromised> : IPromise<TPromised>, ISettleable<TPromised>
    {
        private List<Action<TPromised>> _resolveHandlers = new List<Action<TPromised>>();
        private List<Action<Exception>> _rejectHandlers = new List<Action<Exception>>();
        private TPromised _value;
        private Exception _rejection;

        public PromiseState CurState { get; private set; }

        public void Resolve(TPromised value)
        {
            if (CurState != PromiseState.Pending)
                throw new PromiseStateException("Attempt to resolve a promise that is already " + CurState);

            CurState = PromiseState.Resolved;
            _value = value;
            List<Action<TPromised>> handlers = _resolveHandlers;
            ClearHandlers();
            foreach (Action<TPromised> handler in handlers)
                handler(value);
        }

        public void Reject(Exception ex)
        {
            if (CurState != PromiseState.Pending)
                throw new PromiseStateException("Attempt to reject a promise that is already " + CurState);

            CurState = PromiseState.Rejected;
            _rejection = ex;
            List<Action<Exception>> handlers = _rejectHandlers;
            ClearHandlers();
            foreach (Action<Exception> handler in handlers)
                handler(ex);
        }

        public IPromise Then(Action<TPromised> onResolved)
        {
            var result = new Promise();
            OnSettled(value =>
            {
                if (Promise.Run(() => onResolved(value), result.Reject))
                    result.Resolve();
            }, result.Reject);
            return result;
        }

        public IPromise Then(Func<TPromised, IPromise> onResolved)
        {
            var result = new Promise();
            OnSettled(value =>
            {
                IPromise next = null;
                if (Promise.Run(() => next = onResolved(value), result.Reject))
                    ((ISettleable)next).OnSettled(result.Resolve, result.Reject);
            }, result.Reject);
            return result;
        }

        public IPromise<TConverted> Then<TConverted>(Func<TPromised, IPromise<TConverted>> onResolved)
        {
            var result = new Promise<TConverted>();
            OnSettled(value =>
            {
                IPromise<TConverted> next = null;
                if (Promise.Run(() => next = onResolved(value), result.Reject))
                    ((ISettleable<TConverted>)next).OnSettled(result.Resolve, result.Reject);
            }, result.Reject);
            return result;
        }

        public IPromise<TConverted> Then<TConverted>(Func<TPromised, TConverted> transform)
        {
            var result = new Promise<TConverted>();
            OnSettled(value =>
            {
                TConverted converted = default;
                if (Promise.Run(() => converted = transform(value), result.Reject))
                    result.Resolve(converted);
            }, result.Reject);
            return result;
        }

        public void Done()
        {
            // Unlike the non-generic Done here and RSG's Catch-based one, a throw from an
            // UnhandledException handler is not caught. It leaves through Reject, or through this
            // call if the promise is already rejected.
            OnSettled(_ => { }, ex => Promise.PropagateUnhandledException(this, ex));
        }

        public void Done(Action<TPromised> onResolved)
        {
            Then(onResolved).Done();
        }

        public static IPromise<TPromised> Resolved(TPromised value)
        {
            var promise = new Promise<TPromised>();
            promise.Resolve(value);
            return promise;
        }

        public static IPromise<IEnumerable<TPromised>> All(params IPromise<TPromised>[] promises)
        {
            return All((IEnumerable<IPromise<TPromised>>)promises);
        }

        public static IPromise<IEnumerable<TPromised>> All(IEnumerable<IPromise<TPromised>> promises)
        {
            IPromise<TPromised>[] all = promises.ToArray();
            var results = new TPromised[all.Length];
            var result = new Promise<IEnumerable<TPromised>>();
            int remaining = all.Length;
            if (remaining == 0)
            {
                result.Resolve(results);
                return result;
            }

            for (int i = 0; i < all.Length; i++)
            {
                int index = i;
                ((ISettleable<TPromised>)all[i]).OnSettled(value =>
                {
                    results[index] = value;
                    remaining--;
                    if (remaining == 0 && result.CurState == PromiseState.Pending)
                        result.Resolve(results);
                }, ex =>
                {
                    if (result.CurState == PromiseState.Pending)
                        result.Reject(ex);
                });
            }

            return result;
        }

        // Settles with the first of the promises to settle.
        public static IPromise<TPromised> Race(params IPromise<TPromised>[] promises)
        {
            if (promises.Length == 0)
                throw new InvalidOperationException("At least 1 input promise must be provided for Race");

            var result = new Promise<TPromised>();
            foreach (IPromise<TPromised> promise in promises)
            {
                ((ISettleable<TPromised>)promise).OnSettled(value =>
                {
                    if (result.CurState == PromiseState.Pending)
                        result.Resolve(value);
                }, ex =>
                {
                    if (result.CurState == PromiseState.Pending)
                        result.Reject(ex);
                });
            }

            return result;
        }

        void ISettleable<TPromised>.OnSettled(Action<TPromised> onResolved, Action<Exception> onRejected)
        {
            OnSettled(onResolved, onRejected);
        }

        private void OnSettled(Action<TPromised> onResolved, Action<Exception> onRejected)
        {
            if (CurState == PromiseState.Resolved)
                onResolved(_value);
            else if (CurState == PromiseState.Rejected)
                onRejected(_rejection);
            else
            {
                _resolveHandlers.Add(onResolved);
                _rejectHandlers.Add(onRejected);
            }
        }

        private void ClearHandlers()
        {
            _resolveHandlers = new List<Action<TPromised>>();
            _rejectHandlers = new List<Action<Exception>>();
        }
    }
}
