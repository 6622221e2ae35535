/*
 * Holds a list of renderers and helpers that set one sorting layer on all of them, refill the list
 * from child renderers, or shift every renderer's sorting order up or down by one.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

// ReSharper disable MissingXmlDoc

namespace View.Components
{
    public class MasterOrdering : ControllerBase
    {
        public List<Renderer> Renderers;
        [SortingLayer] public int Layer;

        private void SetLayer()
        {
            foreach (var rend in Renderers)
            {
                rend.sortingLayerID = Layer;
            }
        }

        private void Collect()
        {
            // Replaces the list with every Renderer on this GameObject and its children.
            Renderers = GetComponentsInChildren<Renderer>().ToList();
        }

        private void IncreaseOrder()
        {
            foreach (var rend in Renderers)
            {
                // Each renderer keeps its own order relative to the others; the whole group shifts
                // by one.
                rend.sortingOrder++;
            }
        }

        private void DecreaseOrder()
        {
            foreach (var rend in Renderers)
            {
                rend.sortingOrder--;
            }
        }
    }
}
