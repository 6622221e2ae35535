/*
 * Returns a volume multiplier for a given exposed parameter name string.
 */
namespace CodeBase.View.Components.Sounds
{
    public interface ISoundVolumeAdjuster
    {
        float VolumeMultiplier(string exposedParameter);
    }
}
