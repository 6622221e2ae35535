/*
 * Base for on/off sound effects: setting Active stores the flag and passes it to the subclass's
 * SetActive.
 */
using UnityEngine;

namespace Assets.CodeBase.Sound.SoundFx
{
    public abstract class SoundFx : MonoBehaviour
    {
        private bool _active;

        public bool Active
        {
            get => _active;
            set
            {
                _active = value;
                // SetActive runs on every assignment, even when the value has not changed.
                SetActive(_active);
            }
        }

        protected abstract void SetActive(bool active);
    }
}
