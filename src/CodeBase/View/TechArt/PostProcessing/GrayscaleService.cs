using Assets.View.TechArt.PostProcessing;
using UnityEngine;

namespace CodeBase.View.TechArt.PostProcessing
{
    /// <summary>
    /// Switches the grayscale blit render feature on and off.
    /// </summary>
    public class GrayscaleService : MonoBehaviour, IGrayscaleService
    {
        public BlitRenderFeature GrayscaleRenderFeature;

        public void Enable() =>
            GrayscaleRenderFeature.SetActive(true);

        public void Disable() =>
            GrayscaleRenderFeature.SetActive(false);
    }
}
