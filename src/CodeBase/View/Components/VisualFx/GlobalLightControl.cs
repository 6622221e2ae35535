/*
 * Sets the scene's ambient light to AmbientColor every frame, in edit mode as well through
 * ExecuteAlways, and puts back white when the object is destroyed.
 */
using UnityEngine;

namespace CodeBase.View.Components.VisualFx
{
    [ExecuteAlways]
    public class GlobalLightControl : MonoBehaviour
    {
        public Color AmbientColor;
    
        void Update()
        {
            RenderSettings.ambientLight = AmbientColor;
        }

        public void ResetImmediate()
        {
            // The alpha here is 0.
            RenderSettings.ambientLight = new Color(1f, 1f, 1f, 0f);
        }
    
        void OnDestroy()
        {
            ResetImmediate(); 
        }
    }
}
