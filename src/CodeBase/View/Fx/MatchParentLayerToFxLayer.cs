/*
 * Keeps an effect renderer's sorting layer in step with its parent enemy's graphics, mapping that
 * layer through FxLayers.FxLayer with "Actor Fx" as the second argument.
 */
using CodeBase.Gameplay.BehaviourModules;
using UnityEngine;
using View.Fx;

namespace CodeBase.View.Fx
{
    public class MatchParentLayerToFxLayer : EnemyDependant
    {
        string _oldLayer;
        public Renderer Renderer;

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

        /// <summary>
        /// Runs on start and every frame, but writes only when the parent's layer name differs from
        /// the one cached in _oldLayer. It does nothing while the parent or its graphics are
        /// missing.
        /// </summary>
        void AdjustIfNeeded()
        {
            if (Parent && Parent.Graphics && _oldLayer != Parent.Graphics.SortingLayer)
            {
                Renderer.sortingLayerName = FxLayers.FxLayer(Parent.Graphics.SortingLayer, "Actor Fx");
                _oldLayer = Parent.Graphics.SortingLayer;
            }
        }
    }
}
