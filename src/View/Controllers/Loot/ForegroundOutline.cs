/*
 * Draws outline sprites over UI Images; callers must call SetOutline every frame for each image
 * they want outlined. Each image gets a pooled LootOutlineSprite placed and scaled in world space
 * to cover the image's rect. Images requested this frame are collected in _frameOutlines.
 * LateUpdate returns the sprite of every cached image that was not requested to the pool, then
 * clears the set, so an outline vanishes at the first LateUpdate with no request for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using UnityEngine;
using UnityEngine.UI;

namespace View.Controllers.Loot
{
    public class ForegroundOutline : MonoBehaviour
    {
        public LootOutlineSprite OutlinePrefab;

        /// <summary>
        /// Maps each outlined image to its pooled sprite, so repeated calls for the same image
        /// reuse one sprite.
        /// </summary>
        private readonly Dictionary<Behaviour, LootOutlineSprite> _outlineSpritesCache = new();
        private readonly HashSet<Behaviour> _frameOutlines = new();
        /// <summary>
        /// Reused buffer for GetWorldCorners, which fills four corners in the order bottom-left,
        /// top-left, top-right, bottom-right.
        /// </summary>
        private readonly Vector3[] _corners = new Vector3[4];
        
        private ObjectPool<LootOutlineSprite> _objectPool;

        private void Awake() =>
            CreatePool();

        public void SetOutline(Image image, Color color, float outlineSize)
        {
            if (!_outlineSpritesCache.TryGetValue(image, out LootOutlineSprite outlineSprite))
            {
                outlineSprite = _objectPool.Get();
                _outlineSpritesCache.Add(image, outlineSprite);
            }
            
            SetImageOutline(image, outlineSprite, color, outlineSize);
            
            _frameOutlines.Add(image);
        }

        private void LateUpdate()
        {
            // The stale keys are copied into a list first, because the dictionary is modified
            // inside the loop.
            var toRemove = _outlineSpritesCache.Keys.Where(i => !_frameOutlines.Contains(i)).ToList();
            foreach (var image in toRemove)
            {
                LootOutlineSprite outlineSprite = _outlineSpritesCache[image];
                outlineSprite.Deactivate();
                _objectPool.Put(outlineSprite);
                _outlineSpritesCache.Remove(image);
            }
            
            _frameOutlines.Clear();
        }

        private void SetImageOutline(Image image, LootOutlineSprite outlineSprite, Color color, float outlineSize)
        {
            image.rectTransform.GetWorldCorners(_corners);
            
            // Width is top-right x minus bottom-left x and height is top-left y minus bottom-left
            // y. A 2×1 world rect over a sprite with 4×4 bounds gives a scale of (0.5, 0.25).
            Vector2 size = new Vector2(_corners[2].x - _corners[0].x, _corners[1].y - _corners[0].y);
            float scaleX = size.x / image.sprite.bounds.size.x;
            float scaleY = size.y / image.sprite.bounds.size.y;
            // Converts the sprite's pixel pivot to a 0..1 ratio and re-centres it. A bottom-centre
            // pivot (0.5, 0) gives (0, -0.5), and with a size of (2, 1) the outline is moved by
            // (0, -0.5).
            Vector2 pivotPivotOffset = image.sprite.pivot / image.sprite.rect.size - new Vector2(0.5f, 0.5f);
            
            Transform outlineSpriteTransform = outlineSprite.transform;
            outlineSpriteTransform.position = image.transform.position + (pivotPivotOffset * size).AddZ(0);
            outlineSpriteTransform.localScale = new Vector3(scaleX, scaleY, 1);
            
            outlineSprite.SetSprite(image.sprite);
            outlineSprite.SetOutline(color, outlineSize);
        }

        private void CreatePool()
        {
            // The pool starts with two instances parented under this object, and every returned
            // sprite is deactivated.
            _objectPool = new ObjectPool<LootOutlineSprite>(
                objectGenerator: () => OutlinePrefab.Instantiate(transform),
                initialSize: 2,
                parent: transform,
                onPut: t => t.Deactivate());
        }
    }
}
