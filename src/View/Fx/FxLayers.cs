/*
 * Maps an appearance's sorting layer to the layer its effects render on, and applies that layer,
 * plus fixed order rules, to a renderer.
 */
using System.Collections.Generic;
using Assets.CodeBase.View.Abstract;
using CodeBase.View.Controllers.Enemies;
using UnityEngine;

namespace View.Fx
{
    public static class FxLayers
    {
        public const int PlayerBodySortingOrder = 30;
        
        private static readonly Dictionary<string, string> MonsterFxLayers = new Dictionary<string, string>
        {
            {"Hero", "Hero"},
            {"Monsters1", "MonstersFx1"},
            {"Monsters2", "MonstersFx2"},
            {"Monsters3", "MonstersFx3"},
            {"Monsters4", "MonstersFx4"},
            {"Monsters5", "MonstersFx5"},
            {"MonstersForeground1", "MonstersFxForeground1"},
            {"MonstersForeground2", "MonstersFxForeground2"},
            {"Background Environment", "Background Environment"}
        };

        public static string FxLayer(this string @for, string @default = "Actor Fx") => 
            MonsterFxLayers.ContainsKey(@for) 
                ? MonsterFxLayers[@for] 
                : @default;

        public static void SetFxLayerTo(this IAppearance appearance, Renderer renderer)
        {
            renderer.sortingLayerName = appearance.SortingLayer.FxLayer();
            // Hero effects get order 70 unless the renderer has IgnoreOrderAdjustment.
            if (appearance.SortingLayer == "Hero" && !renderer.GetComponent<IgnoreOrderAdjustment>())
                renderer.sortingOrder = 70;
            // Background effects sit five above the appearance's own order, e.g. 10 becomes 15.
            if (appearance.SortingLayer == "Background Environment")
                renderer.sortingOrder = appearance.RendererOrder + 5;
        }

        /// <summary>
        /// Unlike SetFxLayerTo, Hero always gets order 70 here, and Background Environment keeps
        /// its order.
        /// </summary>
        public static void SetLayerAndOrder(this Renderer renderer, string appearanceLayer, string @default = "Actor Fx")
        {
            renderer.sortingLayerName = appearanceLayer.FxLayer(@default);
            if (appearanceLayer == "Hero") 
                renderer.sortingOrder = 70;
        }
    }
}
