/*
 * While Paused is false, copies ControlTransform's world position into this renderer's material as
 * _ControlPos every frame.
 */
using UnityEngine;

namespace View.Controllers
{
    [RequireComponent(typeof(Renderer))]
    public class ControlPosToMaterial : MonoBehaviour
    {
        private static readonly int ControlPosId = Shader.PropertyToID("_ControlPos");
	    
        public Transform ControlTransform;
        
        private Material _material;
        
        public bool Paused { get; set; }


        private void OnEnable()
        {
            // Renderer.material gives this renderer its own instance, so other objects using the
            // same material are unaffected.
            _material = GetComponent<Renderer>().material;
        }

        private void Update()
        {
            if (!Paused)
            {
                _material.SetVector(ControlPosId, ControlTransform.position);
            }
        }
    }
}
