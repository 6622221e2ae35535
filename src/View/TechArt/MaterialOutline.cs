/*
 * Switches an outline shader keyword on a given material and writes its colour. The one-argument
 * Enable leaves the outline size at whatever the material already holds; the two-argument overload
 * sets it as well. Disable clears only the keyword.
 */
using UnityEngine;

namespace View.TechArt
{
    public class MaterialOutline
    {
        private static readonly int OutlineColor = Shader.PropertyToID("_OutlineCol");
        private static readonly int OutlineSize = Shader.PropertyToID("_OutlineSize");
        private const string OutlineKeyword = "OUTLINE";
        private readonly Material _material;

        public MaterialOutline(Material material) =>
            _material = material;

        public void Enable(Color color)
        {
            _material.EnableKeyword(OutlineKeyword);
            _material.SetColor(OutlineColor, color);
        }

        public void Enable(Color color, float size)
        {
            Enable(color);
            _material.SetFloat(OutlineSize, size);
        }

        public void Disable() =>
            _material.DisableKeyword(OutlineKeyword);
    }
}
