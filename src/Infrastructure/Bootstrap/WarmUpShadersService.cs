using UnityEngine;

namespace CodeBase.View.TechArt.WarmUlp
{
    /// <summary>
    /// Warms up the shader variants of the given collection, so they are not compiled on first use.
    /// </summary>
    public class WarmUpShadersService
    {
        private readonly ShaderVariantCollection _shaderVariantCollection;

        public WarmUpShadersService(ShaderVariantCollection shaderVariantCollection) =>
            _shaderVariantCollection = shaderVariantCollection;

        public void WarmUp() =>
            _shaderVariantCollection.WarmUp();
    }
}
