/*
 * Logs the object's name whenever it is enabled or disabled, to trace activation changes in the
 * console.
 */
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects
{
    public class LogGameObjectState : MonoBehaviour
    {
        private void OnEnable()
        {
            Debug.Log($"{name} OnEnable");
        }

        private void OnDisable()
        {
            Debug.Log($"{name} OnDisable");
        }
    }
}
