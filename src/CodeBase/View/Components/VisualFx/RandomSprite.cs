/*
 * Assigns a sprite picked at random from Sprites every time the object is enabled, so a reused
 * object can look different each time.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace CodeBase.View.Components.VisualFx
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class RandomSprite : MonoBehaviour
    {
        public SpriteRenderer SpriteRenderer;
        public Sprite[] Sprites = System.Array.Empty<Sprite>();

        private void OnEnable()
        {
            SpriteRenderer.sprite = Sprites.PickRandom();
        }
    }
}
