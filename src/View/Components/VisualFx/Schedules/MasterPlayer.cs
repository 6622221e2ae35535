/*
 * Plays or stops every Scheduler found below this object at once. While locked by
 * LockInActiveState, both Play and Stop are ignored until Release is called.
 */
using Assets.CodeBase.View.Controllers;

namespace View.Components.VisualFx.Schedules
{
    public class MasterPlayer : ControllerBase
    {
        Scheduler[] _schedulers;
        bool _lockedActiveState;

        protected override void OnAwake()
        {
            base.OnAwake();
            // The list is fixed at awake. GetComponentsInChildren skips inactive objects by
            // default, so schedulers under children that are inactive at that moment are never
            // driven.
            _schedulers = GetComponentsInChildren<Scheduler>();
        }

        public void Play()
        {
            if (_lockedActiveState)
                return;

            foreach (var scheduler in _schedulers)
            {
                scheduler.Play();
            }
        }

        public void Stop()
        {
            if (_lockedActiveState)
                return;

            foreach (var scheduler in _schedulers)
            {
                scheduler.Stop();
            }
        }

        public void LockInActiveState()
        {
            _lockedActiveState = true;
        }

        public void Release()
        {
            _lockedActiveState = false;
        }
    }
}
