/*
 * Moves this object's sprite to a sorting layer chosen in the inspector whenever Swap is called.
 */
using UnityEngine;

namespace View
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class SwapLayer: MonoBehaviour
    {
        [SortingLayer]
        public int NewLayer;
        
        private SpriteRenderer _spriteRenderer;

        private void Awake()
        {
            _spriteRenderer = GetComponent<SpriteRenderer>();
        }

        public void Swap()
        {
            // Uses the renderer cached in Awake, which RequireComponent ensures is present.
            _spriteRenderer.sortingLayerID = NewLayer;
        }
    }
}
