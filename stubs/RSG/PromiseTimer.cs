// Working replacement of RSG promises (written from the calls in src/): timer whose waits resolve as Update is fed time.
using System;
using System.Collections.Generic;

namespace RSG
{
    public struct TimeData
    {
        public float elapsedTime;
        public float deltaTime;
    }

    public class PromiseTimer
    {
        private class Wait
        {
            public Func<TimeData, bool> Predicate;
            public float StartTime;
            public Promise Promise;
        }

        private readonly List<Wait> _waits = new List<Wait>();
        private float _currentTime;

        public IPromise WaitFor(float seconds)
        {
            return WaitUntil(t => t.elapsedTime >= seconds);
        }

        // The predicate is first checked on the next Update.
        public IPromise WaitUntil(Func<TimeData, bool> predicate)
        {
            var wait = new Wait { Predicate = predicate, StartTime = _currentTime, Promise = new Promise() };
            _waits.Add(wait);
            return wait.Promise;
        }

        // Rejects the wait behind the given promise; false if the promise is not one of this timer's waits.
        public bool Cancel(IPromise promise)
        {
            Wait wait = _waits.Find(w => w.Promise == promise);
            if (wait == null)
                return false;

            _waits.Remove(wait);
            wait.Promise.Reject(new PromiseCancelledException("Promise was cancelled by user."));
            return true;
        }

        public void Update(float deltaTime)
        {
            _currentTime += deltaTime;
            foreach (Wait wait in _waits.ToArray())
            {
                if (!_waits.Contains(wait))
                    continue;

                var time = new TimeData { elapsedTime = _currentTime - wait.StartTime, deltaTime = deltaTime };
                bool done;
                try
                {
                    done = wait.Predicate(time);
                }
                catch (Exception ex)
                {
                    _waits.Remove(wait);
                    wait.Promise.Reject(ex);
                    continue;
                }

                if (done)
                {
                    _waits.Remove(wait);
                    wait.Promise.Resolve();
                }
            }
        }
    }
}
