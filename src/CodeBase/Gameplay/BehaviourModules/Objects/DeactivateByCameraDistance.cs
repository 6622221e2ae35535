/*
 * Each frame, shows DeactivatableObject only while the camera's horizontal distance from this
 * transform is under Distance. The camera controller comes from Zenject injection.
 */
using Assets.CodeBase.View.Controllers.MainCamera;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.Objects
{
    public class DeactivateByCameraDistance : MonoBehaviour
    {
        private CameraController _cameraController;
        public float Distance;
        public GameObject DeactivatableObject;

        [Inject]
        public void Construct(CameraController cameraController)
        {
            _cameraController = cameraController;
        }

        private void Update()
        {
            var parentPos = transform.position;
            var cameraPos = _cameraController.Camera.transform.position;
            // Only x is compared. With Distance 10, camera x 3 and this x 12, the gap of 9 keeps
            // the object active; at a gap of exactly 10 it turns off.
            DeactivatableObject.SetActive(Mathf.Abs(parentPos.x - cameraPos.x) < Distance);
        }

        private void OnDrawGizmosSelected()
        {
            var localPosition = transform.position;
            Gizmos.DrawLine(localPosition - new Vector3(-Distance, 0, 0), localPosition + new Vector3(-Distance, 0, 0));
        }
    }
}
