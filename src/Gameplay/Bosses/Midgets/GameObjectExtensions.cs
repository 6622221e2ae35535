using UnityEngine;

namespace Gameplay.Bosses.Midgets
{
    public static class GameObjectExtensions
    {
        public static void DestroyGameObject(this GameObject gameObject) =>
            Object.Destroy(gameObject);
    }
}
