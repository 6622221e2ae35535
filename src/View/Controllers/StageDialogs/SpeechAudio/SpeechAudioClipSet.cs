/*
 * Maps each speech sound type to a serialized list of audio clips. Each request returns the next
 * clip from that type's RandomPicker. The pickers are built lazily on the first fetch.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Common.Random;
using Sirenix.OdinInspector;
using UnityEngine;

namespace View.Controllers.StageDialogs.SpeechAudio
{
  public class SpeechAudioClipSet : SerializedMonoBehaviour
  {
    [SerializeField] private Dictionary<Speech.SoundType, List<AudioClip>> _clips;

    private Dictionary<Speech.SoundType, RandomPicker<AudioClip>> _pickers;

    public AudioClip FetchClip(Speech.SoundType type)
    {
      if (_pickers == null)
        BuildPickers();

      // If no clips are configured, _pickers stays null, so every fetch retries the build and
      // returns null. A type with no configured entry also returns null.
      return _pickers == null || !_pickers.ContainsKey(type) ? null : _pickers[type].Next();
    }

    private void BuildPickers()
    {
      if (_clips.IsNullOrEmpty()) return;

      _pickers = new Dictionary<Speech.SoundType, RandomPicker<AudioClip>>();

      foreach (Speech.SoundType type in _clips.Keys)
        _pickers[type] = new RandomPicker<AudioClip>(_clips[type]);
    }
  }
}
