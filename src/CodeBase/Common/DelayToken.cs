/*
 * Wraps a delayed entity created by CreateEntity.AsDelayedFor. The constructor schedules the
 * action, Destroy cancels it and ReplaceDelay reschedules it. Entity turns null once the action
 * has fired or the token was destroyed.
 */
using System;

using Assets.Entitas;
using Gameplay.Components;

namespace CodeBase.Common
{
    public class DelayToken
    {
        public GameEntity Entity => _delayed;

        private GameEntity _delayed;
        private Action _action;

        public DelayToken(float seconds, Action action)
        {
            _action = action;
            _delayed = CreateEntity.AsDelayedFor(seconds, AfterDelay);
        }

        /// <summary>
        /// _delayed is cleared before the action runs, so inside the callback the token already
        /// reports finished; the action reference is released afterwards.
        /// </summary>
        private void AfterDelay()
        {
            _delayed = null;
            _action();
            _action = null;
        }

        public void Destroy()
        {
            _delayed.SafeDestroy();
            _delayed = null;
            _action = null;
        }

        ///<returns>False if delay is already finished</returns>
        public bool ReplaceDelay(float seconds)
        {
            // This check receives null after the delay fired or Destroy ran. Otherwise the same
            // entity keeps its callback and only its remaining time is replaced.
            if (_delayed.IsSafeEnabled())
            {
                _delayed.ReplaceDelay(seconds);
                return true;
            }

            return false;
        }
    }
}
