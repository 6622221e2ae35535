/*
 * Switches a grayscale effect on with Enable and off with Disable.
 */
namespace CodeBase.View.TechArt.PostProcessing
{
    public interface IGrayscaleService
    {
        void Enable();
        void Disable();
    }
}
