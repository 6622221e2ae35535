/*
 * Plays a speech sound for a given type through an AudioSource. Clips come from a
 * SpeechAudioClipSet on the same GameObject when one exists. Otherwise they come from a set looked
 * up by _clipSetName in an injected container.
 */
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Audio;
using Zenject;

namespace View.Controllers.StageDialogs.SpeechAudio
{
  public class SpeechAudioPlayer : SerializedMonoBehaviour
  {
    [SerializeField] private AudioSource _speechAudio;
    [SerializeField] private string _clipSetName;

    private SpeechAudioClipSet _customClipSet;
    private SpeechClipSetsContainer _clipSets;

    /// <summary>
    /// A clip set on the same object takes priority over the shared container set.
    /// </summary>
    private SpeechAudioClipSet ClipSet => _customClipSet ?? GroupClipSet;

    private SpeechAudioClipSet GroupClipSet => _clipSets?.GetClipSet(_clipSetName);

    public AudioMixerGroup Output
    {
      get => _speechAudio.outputAudioMixerGroup;
      set => _speechAudio.outputAudioMixerGroup = value;
    }

    [Inject]
    private void Construct([InjectOptional] SpeechClipSetsContainer clipSets)
    {
      _clipSets = clipSets;
    }

    public void Awake()
    {
      _customClipSet = GetComponent<SpeechAudioClipSet>();

      // An AudioSource assigned in the inspector is kept; otherwise the one on this GameObject is
      // used.
      if (_speechAudio == null)
        _speechAudio = GetComponent<AudioSource>();
    }

    public void Play(Speech.SoundType type)
    {
      if (!ClipSet)
      {
        Debug.LogWarning("No ClipSet available.");
        return;
      }

      AudioClip clip = ClipSet.FetchClip(type);
      // If the set has no clip for this type, nothing plays and no warning is logged.
      if (!clip) return;

      _speechAudio.clip = clip;
      _speechAudio.Play();
    }
  }
}
