/*
 * Fits a sprite mask to the sorting window right around the parent enemy's sprite, so the mask
 * covers only renderers sorted next to it. The window is set on start and again whenever the
 * parent's sorting layer name changes.
 */
using CodeBase.Gameplay.BehaviourModules;
using UnityEngine;

namespace CodeBase.View.Fx
{
    public class MatchParentToMaskLayer : EnemyDependant
    {
        string _oldLayer;
        public SpriteMask Mask;
        
        protected override void OnStart()
        {
            base.OnStart();

            AdjustIfNeeded();
        }

        public override void Update()
        {
            base.Update();

            AdjustIfNeeded();
        }

        void AdjustIfNeeded()
        {
            if (Parent && Parent.Graphics && _oldLayer != Parent.Graphics.SortingLayer)
            {
                // Both mask bounds use the sprite's layer ID, while change detection compares the
                // layer name. The order window is the sprite's order minus one and plus one: order
                // 5 gives back 4 and front 6.
                Mask.backSortingLayerID = Parent.Graphics.SrEnemy.sortingLayerID;
                Mask.frontSortingLayerID = Parent.Graphics.SrEnemy.sortingLayerID;
                Mask.backSortingOrder = Parent.Graphics.SrEnemy.sortingOrder - 1;
                Mask.frontSortingOrder = Parent.Graphics.SrEnemy.sortingOrder + 1;
                _oldLayer = Parent.Graphics.SortingLayer;
            }
        }
    }
}
