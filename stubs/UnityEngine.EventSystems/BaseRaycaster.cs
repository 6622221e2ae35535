// Stand-in for the Unity engine's UI raycaster base: casts nothing.
namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
