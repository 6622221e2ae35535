/*
 * Holds an OnKilled UnityEvent on an EnemyDependant for other code to invoke.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CodeBase.Gameplay.BehaviourModules.Objects
{
    public class ActionOnKilled : EnemyDependant
    {
        public UnityEvent OnKilled;
    }
}
