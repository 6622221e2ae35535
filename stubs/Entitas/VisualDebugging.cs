// Stand-in for Entitas' Unity visual debugging: src/ imports the namespace for the GameObject destroy helper.
using UnityEngine;

namespace Entitas.VisualDebugging.Unity
{
    public static class GameObjectDestroyExtension
    {
        public static void DestroyGameObject(this GameObject gameObject)
        {
            Object.Destroy(gameObject);
        }
    }
}
