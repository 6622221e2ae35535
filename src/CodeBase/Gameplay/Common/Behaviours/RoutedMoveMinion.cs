/*
 * Route mover that makes its object active on Activate. On Deactivate it moves the object far
 * away, keeping its z, and hides it. SetMovePhase is an empty virtual hook for subclasses.
 */
using CodeBase.Gameplay.BehaviourModules;
using UnityEngine;

namespace CodeBase.Gameplay.Common.Behaviours
{
    public class RoutedMoveMinion : EnemyDependant, IRouteMover
    {
        public virtual void Activate()
        {
            if (gameObject.activeSelf == false)
                gameObject.SetActive(true);
        }

        public virtual void Deactivate()
        {
            transform.position = new Vector3(9999, 9999, transform.position.z);
            if (gameObject.activeSelf == true)
                gameObject.SetActive(false);
        }

        public virtual void SetMovePhase(float phase)
        {
        }

        /// <summary>
        /// These explicit implementations expose the component's own gameObject and transform
        /// through IRouteMover.
        /// </summary>
        GameObject IRouteMover.gameObject => gameObject;

        Transform IRouteMover.transform => transform;
    }
}
