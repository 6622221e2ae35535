using System;
using System.Collections.Generic;
using UnityEngine;

namespace View.TechArt.PostProcessing.VolumetricLight
{
    /// <summary>
    /// Renderers shared by every volumetric light as extra cull renderers; each change is
    /// announced so the lights rebuild their lists.
    /// </summary>
    public class VolumeLightRenderList
    {
        private readonly List<Renderer> _renderers = new List<Renderer>();

        public event Action Changed;

        public IReadOnlyList<Renderer> Renderers => _renderers;

        public void Clear()
        {
            _renderers.Clear();
            Changed?.Invoke();
        }
    }
}
