// Stand-in for the Unity engine: UnityEngine.Animations' namespace (src only names it); a plain constraint component.
namespace UnityEngine.Animations
{
    public class ParentConstraint : Behaviour
    {
    }
}
