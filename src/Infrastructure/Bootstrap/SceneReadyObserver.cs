/*
 * Tracks a scene load as a promise: MarkLoadStart creates it, MarkReady resolves it and WaitReady
 * returns it, so MarkLoadStart must run first.
 */
using RSG;

namespace Infrastructure.Bootstrap
{
    public class SceneReadyObserver
    {
        private Promise _readyPromise;

        public void MarkLoadStart()
        {
            _readyPromise = new Promise();
        }


        public void MarkReady()
        {
            _readyPromise.Resolve();
        }


        public Promise WaitReady()
        {
            return _readyPromise;
        }
    }

}
