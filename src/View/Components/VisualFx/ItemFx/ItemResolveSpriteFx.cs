/*
 * Puts the item icon on a sprite renderer, then lets the base Play store the callback and activate
 * the object.
 */
using System;
using UnityEngine;

namespace View.Components.VisualFx.ItemFx
{
    public class ItemResolveSpriteFx : ItemResolveFx
    {
        public SpriteRenderer SpriteRenderer;

        public override void Play(Sprite icon, Action onFinished)
        {
            SpriteRenderer.sprite = icon;
            base.Play(icon, onFinished);
        }
    }
}
