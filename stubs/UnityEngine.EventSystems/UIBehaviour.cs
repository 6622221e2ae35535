// Stand-in for the Unity engine's UI base behaviour (UnityEngine.EventSystems.UIBehaviour).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }
}
