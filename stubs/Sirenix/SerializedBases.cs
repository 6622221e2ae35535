// Stand-in for Odin Inspector's serialized bases (Sirenix.OdinInspector): plain engine bases, no extra behaviour.
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public abstract class SerializedScriptableObject : ScriptableObject
    {
    }

    public abstract class SerializedMonoBehaviour : MonoBehaviour
    {
    }
}
