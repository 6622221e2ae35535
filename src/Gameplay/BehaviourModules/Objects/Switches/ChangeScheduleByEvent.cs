/*
 * Switches a Scheduler to NewSchedule when Change is called. If no Scheduler is assigned in the
 * inspector, Awake takes the one on the same object.
 */
using Assets.CodeBase.View.Controllers;
using View.Components.VisualFx.Schedules;

namespace Gameplay.BehaviourModules.Objects.Switches
{
    public class ChangeScheduleByEvent : ControllerBase
    {
        public Scheduler Scheduler;
        public PlaySchedule NewSchedule;

        protected override void OnAwake()
        {
            base.OnAwake();

            if (Scheduler == null)
                Scheduler = GetComponent<Scheduler>();
        }

        public void Change()
        {
            Scheduler.ChangeSchedule(NewSchedule);
        }
    }
}
