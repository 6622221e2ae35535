/*
 * On Awake, replaces both the shown sprite and the remembered initial sprite of the sibling
 * SpriteFX with NewInitialSprite, but only when that SpriteFX is set to leave its initial sprite.
 */
using UnityEngine;
using Assets.CodeBase.View.Components;

namespace View.Components.VisualFx
{
    [RequireComponent(typeof(SpriteFX))]
    public class ReplaceInitialSprite : MonoBehaviour
    {
        public Sprite NewInitialSprite;

        void Awake()
        {
            var spriteFx = GetComponent<SpriteFX>();
            if (spriteFx.LeaveInitialSprite)
            {
                spriteFx.SpriteRenderer.sprite = NewInitialSprite;
                spriteFx.InitialSprite = NewInitialSprite;
            }
        }
    }
}
