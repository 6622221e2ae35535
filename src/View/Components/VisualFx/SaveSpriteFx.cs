/*
 * Saves and restores which of a SpriteFX's OnSprites is currently showing, as an integer index
 * through the SaveIntState base.
 */
using Assets.CodeBase.View.Components;
using Gameplay.BehaviourModules.Objects;
using UnityEngine;

namespace View.Components.VisualFx
{
    [RequireComponent(typeof(SpriteFX))]
    public class SaveSpriteFx : SaveIntState
    {
        SpriteFX _spriteFX;

        protected override void OnAwake()
        {
            base.OnAwake();
            _spriteFX = GetComponent<SpriteFX>();
        }

        protected override void SetStateValue(int spriteNo)
        {
            // An index at or past the end of OnSprites is ignored, and the current sprite stays.
            if (spriteNo < _spriteFX.OnSprites.Length)
            {
                _spriteFX.SpriteRenderer.sprite = _spriteFX.OnSprites[spriteNo];
            }
        }

        protected override int? GetStateValue()
        {
            // Returns the first matching index (for example 1 when OnSprites is [a, b, c] and b is
            // showing), or null when the shown sprite is not in the array.
            int? stateValue = null;
            for (int i = 0; i < _spriteFX.OnSprites.Length; i++)
            {
                if(_spriteFX.SpriteRenderer.sprite == _spriteFX.OnSprites[i])
                {
                    stateValue = i;
                    break;
                }
            }

            return stateValue;
        }
    }
}
