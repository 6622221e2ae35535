/*
 * Switches the sorting layer of a sprite mask and a list of sprite renderers, depending on which
 * side of this object the hero is. The side is checked either every frame against the injected
 * hero's position or, while a collider on the "PlayerTrigger" layer stays in this trigger, against
 * that collider's center. Both paths pick RightSortingLayer when the hero is to the right and
 * LeftSortingLayer otherwise, then pass the choice to DoToggle.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using CodeBase.View.Controllers.Hero;
using UnityEngine;
using Zenject;

namespace View.Components
{
    public class LayerToggle : MonoBehaviour
    {
        [SortingLayer] public int LeftSortingLayer;
        [SortingLayer] public int RightSortingLayer;
        public SpriteMask SpriteMask;
        public bool ContinuousCheck;
        public List<SpriteRenderer> SpriteRenderers = new List<SpriteRenderer>();
        private HeroController _hero;

        [Inject]
        public void Construct(HeroController hero)
        {
            _hero = hero;
        }

        private void Update()
        {
            if (ContinuousCheck)
            {
                // A negative difference means the hero is to the right. With this object at x=5
                // and the hero at x=8, 5-8 = -3, so RightSortingLayer is chosen.
                var rightSide = transform.position.x - _hero.WorldPosition.x < 0;
                DoToggle(rightSide ? RightSortingLayer : LeftSortingLayer);
            }
        }

        private void OnTriggerStay2D(Collider2D other)
        {
            if (!other.IsOfLayer("PlayerTrigger"))
                return;
            var sideToColx = other.bounds.center.x;
            // Same rule as the continuous check, using the trigger collider's center instead of
            // the hero's position.
            bool rightSide = sideToColx > transform.position.x;
            DoToggle(rightSide ? RightSortingLayer : LeftSortingLayer);
        }

        private void DoToggle(int layerTo)
        {
            ToggleSpriteMask(layerTo);
            ToggleSpriteRenderers(layerTo);
        }

        private void ToggleSpriteRenderers(int layerTo)
        {
            foreach (var spriteRenderer in SpriteRenderers)
            {
                spriteRenderer.sortingLayerID = layerTo;
            }
        }

        private void ToggleSpriteMask(int layerTo)
        {
            if (SpriteMask == null) return;
            // Setting front and back to the same layer limits the mask's range to that single
            // sorting layer.
            SpriteMask.frontSortingLayerID = layerTo;
            SpriteMask.backSortingLayerID = layerTo;
        }
    }
}
