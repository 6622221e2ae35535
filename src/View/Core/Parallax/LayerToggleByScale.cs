/*
 * Moves a list of sprite renderers between two sorting layer and order pairs depending on the x
 * scale of a watched transform, in edit mode as well as play mode.
 */
using System.Collections.Generic;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace View.Core.Parallax
{
    [ExecuteInEditMode]
    public class LayerToggleByScale: ControllerBase
    {
        public Transform MonitoredTransform;
        public List<SpriteRenderer> SpriteRenderers = new List<SpriteRenderer>();
        public float Threshold;

        [SortingLayer]
        public int GreaterSortingLayer;
        [SortingLayer]
        public int LesserSortingLayer;
        public int GreaterOrder;
        public int LesserOrder;
        
        /// <summary>
        /// Last seen scale, set in OnStart, so the renderers are not changed until the scale first
        /// moves away from its starting value.
        /// </summary>
        private float _prevScale;

        protected override void OnStart()
        {
            base.OnStart();
            _prevScale = MonitoredScale();
        }

        public override void Update()
        {
            if (MonitoredTransform == null)
                return;

            float monitoredScale = MonitoredScale();
            // Mathf.Epsilon is the smallest positive float, so any real change counts.
            bool scaleChanged = Mathf.Abs(_prevScale - monitoredScale) > Mathf.Epsilon;

            if (scaleChanged)
            {
                // At or above Threshold picks the Greater pair: with Threshold 1, a scale going
                // from 0.8 to 1.0 switches to GreaterSortingLayer and GreaterOrder.
                bool above = monitoredScale >= Threshold;
                int layerTo = above ? GreaterSortingLayer : LesserSortingLayer;
                int orderTo = above ? GreaterOrder: LesserOrder;
                ToggleSpriteRenderers(layerTo, orderTo);
                _prevScale = monitoredScale;
            }
        }
        
        /// <summary>
        /// lossyScale includes parent scaling; only the x axis is read.
        /// </summary>
        private float MonitoredScale() => MonitoredTransform.transform.lossyScale.x;

        private void ToggleSpriteRenderers(int layerTo, int orderTo)
        {
            foreach (SpriteRenderer spriteRenderer in SpriteRenderers)
            {
                Renderer rendererToggle = spriteRenderer;
                rendererToggle.sortingLayerID = layerTo;
                rendererToggle.sortingOrder = orderTo;
            }
        }
    }
}
