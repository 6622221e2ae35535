/*
 * Switches a sound effect by giving a LerpMixerProperty an active or inactive target value, which
 * it then eases toward.
 */
namespace Assets.CodeBase.Sound.SoundFx
{
    public class LerpSoundFx : SoundFx
    {
        public float ActiveValue = 22000;
        public float InactiveValue = 3000;

        public LerpMixerProperty Lerp;

        protected override void SetActive(bool active)
        {
            Lerp.Value = active ? ActiveValue : InactiveValue;
        }
    }
}
