/*
 * Toggles an inverse-grayscale glow keyword on a given material. Enable also writes the glow
 * colour and a coefficient that defaults to 0.42, while Disable only clears the keyword and leaves
 * those values on the material.
 */
using UnityEngine;

namespace View.TechArt
{
    public class MaterialInverseGrayGlow
    {
        private static readonly int Color = Shader.PropertyToID("_GlowCol");
        private static readonly int Coefficient = Shader.PropertyToID("_GlowCoef");

        private const string ShaderKeyword = "INV_GRAYSCALE_GLOW";

        private readonly Material _material;

        public MaterialInverseGrayGlow(Material material) =>
            _material = material;

        public void Enable(Color color, float coefficient = 0.42f)
        {
            _material.EnableKeyword(ShaderKeyword);
            _material.SetColor(Color, color);
            _material.SetFloat(Coefficient, coefficient);
        }

        public void Disable() =>
            _material.DisableKeyword(ShaderKeyword);
    }
}
