/*
 * Holds the riposte sound effect that SoundDirector turns on and off.
 */
using Assets.CodeBase.Sound.SoundFx;
using UnityEngine;

namespace Assets.CodeBase.Sound
{
    public class SoundFxService : MonoBehaviour
    {
        public SoundFx.SoundFx Riposte;
    }
}
