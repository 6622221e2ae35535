/*
 * Shows the item icon's texture on a mesh, then lets the base Play store the callback and activate
 * the object.
 */
using System;
using UnityEngine;

namespace View.Components.VisualFx.ItemFx
{
    public class ItemResolveMeshFx : ItemResolveFx
    {
        public MeshRenderer MeshRenderer;

        public override void Play(Sprite icon, Action onFinished)
        {
            // Writing to sharedMaterial changes the material for every renderer that uses it, not
            // only this one.
            MeshRenderer.sharedMaterial.mainTexture = icon.texture;
            base.Play(icon, onFinished);
        }
    }
}
