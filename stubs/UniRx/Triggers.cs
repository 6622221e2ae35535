// Working replacement of UniRx.Triggers (written from the calls in src/): per-object Update stream.
using System;
using System.Reactive.Subjects;
using UnityEngine;

namespace UniRx.Triggers
{
    public static class ObservableTriggerExtensions
    {
        // Emits on each Update of the component's GameObject while it is active; completes when it is destroyed.
        public static IObservable<System.Reactive.Unit> UpdateAsObservable(this Component component)
        {
            if (component == null)
                return System.Reactive.Linq.Observable.Empty<System.Reactive.Unit>();

            ObservableUpdateTrigger trigger = component.gameObject.GetComponent<ObservableUpdateTrigger>();
            if (trigger == null)
                trigger = component.gameObject.AddComponent<ObservableUpdateTrigger>();
            return trigger.Updates;
        }
    }

    internal class ObservableUpdateTrigger : MonoBehaviour
    {
        private readonly Subject<System.Reactive.Unit> _updates = new Subject<System.Reactive.Unit>();

        public IObservable<System.Reactive.Unit> Updates => _updates;

        private void Update()
        {
            _updates.OnNext(System.Reactive.Unit.Default);
        }

        private void OnDestroy()
        {
            _updates.OnCompleted();
        }
    }
}
