/*
 * Puts a renderer on its parent enemy's sorting layer and sets its sorting order relative to the
 * enemy sprite, checked on start and every frame.
 */
using CodeBase.Gameplay.BehaviourModules;
using UnityEngine;

namespace CodeBase.View.Fx
{
    public class MatchParentLayerWithAdjustedOrder : EnemyDependant
    {
        string _oldLayer;
        public Renderer Renderer;
        public int OrderAdjustment;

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
                Renderer.sortingLayerName = Parent.Graphics.SortingLayer;
                // The order is the enemy sprite's order plus OrderAdjustment. With order 10, an
                // adjustment of -1 gives 9 and draws behind the sprite, while +1 gives 11 and
                // draws in front of it.
                Renderer.sortingOrder = Parent.Graphics.SrEnemy.sortingOrder + OrderAdjustment;
            }
        }
    }
}
