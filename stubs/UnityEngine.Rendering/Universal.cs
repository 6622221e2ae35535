// Stand-in for the Unity engine: the Universal render pipeline's namespace (src only names it); a plain 2D light component.
namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
    }
}
