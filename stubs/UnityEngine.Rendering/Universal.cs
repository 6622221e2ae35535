// Stand-in for the Unity engine: the Universal render pipeline's namespace; a plain 2D light component and renderer features that keep their active flag (nothing renders).
namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
    }

    public abstract class ScriptableRendererFeature : ScriptableObject
    {
        public bool isActive { get; private set; } = true;

        public abstract void Create();

        public void SetActive(bool active)
        {
            isActive = active;
        }
    }
}
