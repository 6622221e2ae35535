// Working replacement of RSG promises (written from the calls in src/): non-generic promise, states, unhandled-rejection event.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RSG
{
    public enum PromiseState
    {
        Pending,
        Rejected,
        Resolved
    }

    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }

    public class PromiseStateException : Exception
    {
        public PromiseStateException(string message) : base(message)
        {
        }
    }

    public class PromiseCancelledException : Exception
    {
        public PromiseCancelledException(string message) : base(message)
        {
        }
    }

    public interface IPendingPromise
    {
        void Resolve();
        void Reject(Exception ex);
        void ReportProgress(float progress);
    }

    public interface IPromise
    {
        IPromise Then(Action onResolved);
        IPromise Then(Func<IPromise> onResolved);
        IPromise Then(Action onResolved, Action<Exception> onRejected);
        IPromise<TConverted> Then<TConverted>(Func<IPromise<TConverted>> onResolved);
        IPromise Progress(Action<float> onProgress);
        void Done();
        void Done(Action onResolved);
    }

    // Lets one promise wait on another, whatever its kind.
    internal interface ISettleable
    {
        void OnSettled(Action onResolved, Action<Exception> onRejected);
    }

    public class Promise : IPromise, IPendingPromise, ISettleable
    {
        public static event EventHandler<ExceptionEventArgs> UnhandledException;

        private List<Action> _resolveHandlers = new List<Action>();
        private List<Action<Exception>> _rejectHandlers = new List<Action<Exception>>();
        private List<Action<float>> _progressHandlers = new List<Action<float>>();
        private Exception _rejection;

        public PromiseState CurState { get; private set; }

        public void Resolve()
        {
            if (CurState != PromiseState.Pending)
                throw new PromiseStateException("Attempt to resolve a promise that is already " + CurState);

            CurState = PromiseState.Resolved;
            List<Action> handlers = _resolveHandlers;
            ClearHandlers();
            foreach (Action handler in handlers)
                handler();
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

        /// <summary>
        /// A settled promise ignores the report here, where RSG throws a PromiseStateException
        /// instead.
        /// </summary>
        public void ReportProgress(float progress)
        {
            if (CurState != PromiseState.Pending)
                return;

            foreach (Action<float> handler in _progressHandlers.ToArray())
                handler(progress);
        }

        public IPromise Progress(Action<float> onProgress)
        {
            if (CurState == PromiseState.Pending)
                _progressHandlers.Add(onProgress);
            return this;
        }

        /// <summary>
        /// Progress is not forwarded to the result promises of Then in this stub, while RSG passes
        /// the source's progress on to them.
        /// </summary>
        public IPromise Then(Action onResolved)
        {
            var result = new Promise();
            OnSettled(() =>
            {
                if (Run(onResolved, result.Reject))
                    result.Resolve();
            }, result.Reject);
            return result;
        }

        public IPromise Then(Action onResolved, Action<Exception> onRejected)
        {
            var result = new Promise();
            OnSettled(() =>
            {
                if (Run(onResolved, result.Reject))
                    result.Resolve();
            }, ex =>
            {
                if (Run(() => onRejected(ex), result.Reject))
                    result.Resolve();
            });
            return result;
        }

        public IPromise Then(Func<IPromise> onResolved)
        {
            var result = new Promise();
            OnSettled(() =>
            {
                IPromise next = null;
                if (Run(() => next = onResolved(), result.Reject))
                    ((ISettleable)next).OnSettled(result.Resolve, result.Reject);
            }, result.Reject);
            return result;
        }

        public IPromise<TConverted> Then<TConverted>(Func<IPromise<TConverted>> onResolved)
        {
            var result = new Promise<TConverted>();
            OnSettled(() =>
            {
                IPromise<TConverted> next = null;
                if (Run(() => next = onResolved(), result.Reject))
                    ((ISettleable<TConverted>)next).OnSettled(result.Resolve, result.Reject);
            }, result.Reject);
            return result;
        }

        public void Done()
        {
            // As RSG's Catch: a throw in the unhandled-exception handler rejects a promise nobody holds.
            OnSettled(() => { }, ex => Run(() => PropagateUnhandledException(this, ex), _ => { }));
        }

        public void Done(Action onResolved)
        {
            Then(onResolved).Done();
        }

        public static IPromise Resolved()
        {
            var promise = new Promise();
            promise.Resolve();
            return promise;
        }

        public static IPromise All(params IPromise[] promises)
        {
            return All((IEnumerable<IPromise>)promises);
        }

        public static IPromise All(IEnumerable<IPromise> promises)
        {
            IPromise[] all = promises.ToArray();
            var result = new Promise();
            int remaining = all.Length;
            if (remaining == 0)
            {
                result.Resolve();
                return result;
            }

            foreach (IPromise promise in all)
            {
                ((ISettleable)promise).OnSettled(() =>
                {
                    remaining--;
                    if (remaining == 0 && result.CurState == PromiseState.Pending)
                        result.Resolve();
                }, ex =>
                {
                    if (result.CurState == PromiseState.Pending)
                        result.Reject(ex);
                });
            }

            return result;
        }

        void ISettleable.OnSettled(Action onResolved, Action<Exception> onRejected)
        {
            OnSettled(onResolved, onRejected);
        }

        private void OnSettled(Action onResolved, Action<Exception> onRejected)
        {
            if (CurState == PromiseState.Resolved)
                onResolved();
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
            _resolveHandlers = new List<Action>();
            _rejectHandlers = new List<Action<Exception>>();
            _progressHandlers = new List<Action<float>>();
        }

        // Runs a handler; a throw rejects the result and returns false.
        internal static bool Run(Action handler, Action<Exception> reject)
        {
            try
            {
                handler();
                return true;
            }
            catch (Exception ex)
            {
                reject(ex);
                return false;
            }
        }

        internal static void PropagateUnhandledException(object sender, Exception ex)
        {
            UnhandledException?.Invoke(sender, new ExceptionEventArgs(ex));
        }
    }
}
