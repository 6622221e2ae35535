/*
 * Watches every HittableObject below this object, including inactive ones. It raises
 * OnOneDestroyed for each destruction and OnAllDestroyed when the last tracked child is gone.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.View.Controllers;
using ModestTree;
using UnityEngine;
using UnityEngine.Events;

namespace CodeBase.Gameplay.BehaviourModules
{
    public class GroupHittableObjects : ControllerBase
    {
        public UnityEvent OnAllDestroyed;
        public UnityEvent OnOneDestroyed;
        private List<HittableObject> _children;

        protected override void OnStart()
        {
            base.OnStart();
            _children = new List<HittableObject>(GetComponentsInChildren<HittableObject>(true));

            for (int i = 0; i < _children.Count; i++)
            {
                // Copied into a loop-local variable so each listener closure captures its own
                // child rather than the shared loop index.
                var child = _children[i];
                child.OnDestroyed.AddListener(() => ChildDestroyed(child));
            }
        }

        private void ChildDestroyed(HittableObject obj)
        {
            OnOneDestroyed.Invoke();

            _children.Remove(obj);
            Debug.Log($"Destroyed {obj.name}");
            // Checked after the removal, so OnAllDestroyed fires on the same call that removes the
            // last child.
            if (_children.IsEmpty())
            {
                OnAllDestroyed.Invoke();

                Debug.Log("Destroyed All");
            }
        }
    }
}
