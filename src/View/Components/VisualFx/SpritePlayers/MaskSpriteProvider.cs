/*
 * Copies Sprite onto the sprite mask every frame, so the mask follows changes to Sprite; a null
 * Sprite leaves the mask unchanged.
 */
using UnityEngine;

namespace View.Components.VisualFx.SpritePlayers
{
    public class MaskSpriteProvider : MonoBehaviour
    {
        public SpriteMask Mask;
        public Sprite Sprite;

        public void Update()
        {
            if (Sprite != null)
            {
                Mask.sprite = Sprite;
            }
        }
    }
}
