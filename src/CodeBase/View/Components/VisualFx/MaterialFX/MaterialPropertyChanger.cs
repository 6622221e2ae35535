/*
 * Maps progress events from an IProgress on the same GameObject onto float material properties.
 * Each PropertyChange owns a progress window and remaps progress inside it linearly onto a value
 * range; progress outside the window leaves that property untouched, so it keeps the last value
 * written inside the window.
 */
using UnityEngine;

namespace CodeBase.View.Components.VisualFx.MaterialFX
{
    [RequireComponent(typeof(IProgress))]
    public class MaterialPropertyChanger : MonoBehaviour
    {
        [SerializeField]
        private PropertyChange[] _changes = System.Array.Empty<PropertyChange>();

        public Renderer MaterialRenderer;
        public bool CopyMaterialOnAwake;

        [System.Serializable]
        private class PropertyChange
        {
            public string PropertyName;  
            [Range(0f, 1f)]
            public float StartProgress;
            [Range(0f, 1f)]
            public float EndProgress = 1f;
            
            public float StartValue = 1f;
            public float EndValue = 1f;

            /// <summary>
            /// Example: window 0.2–0.6 with values 0–1 at t 0.4 gives 0 + 0.2 × 1 / 0.4 = 0.5.
            /// </summary>
            public float Remap(float t)
            {
                return StartValue + (t - StartProgress) * (EndValue - StartValue) / (EndProgress - StartProgress);
            }
        }
        
        private void Awake()
        {
            if (CopyMaterialOnAwake)
                MaterialRenderer.material = new Material(MaterialRenderer.material);
        }

        /// <summary>
        /// Editor Reset callback: fills MaterialRenderer from this GameObject when the component is
        /// added or reset.
        /// </summary>
        private void Reset()
        {
            MaterialRenderer = GetComponent<Renderer>();
        }

        private void Start()
        {
            var progres = GetComponent<IProgress>();
            // Subscribed in Start, so progress reported before Start is not applied.
            progres.OnProgress += OnProgress;
        }

        private void OnProgress(float t)
        {
            foreach (var property in _changes)
                Change(property, t);
        }

        private void Change(PropertyChange property, float progress)
        {
            if (progress < property.StartProgress || progress > property.EndProgress)
                return;
            
            float value = property.Remap(progress);

            MaterialRenderer.material.SetFloat(property.PropertyName, value);
        }
    }
}
