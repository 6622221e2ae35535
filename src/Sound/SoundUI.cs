/*
 * Plays general UI sounds by enum through pooled audio players, using the clip table in
 * GeneralSoundData. An event with no clip falls back to the dialog imp's denied speech if it is
 * one of the listed denial events; otherwise a warning is logged.
 */
using System.Collections.Generic;
using static Assets.CodeBase.Common.Game;
using static Assets.CodeBase.Common.Game;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using CodeBase.Sound;
using StaticData.Data;
using UnityEngine;

namespace Sound
{
  public class SoundUI : MonoBehaviour
  {
    /// <summary>
    /// Only consulted when GeneralSoundData has no clip for the event, so a configured clip takes
    /// priority over the speech.
    /// </summary>
    public List<GeneralSoundClip> ImpDeniedEvents = new List<GeneralSoundClip>()
    {
      GeneralSoundClip.NotEnoughGold, 
      GeneralSoundClip.InventoryFull,
      GeneralSoundClip.CannotDropQuestItem,
      GeneralSoundClip.Locked, 
      GeneralSoundClip.TooFar, 
      GeneralSoundClip.NotOperable, 
      GeneralSoundClip.NotOpenedThisSide, 
      GeneralSoundClip.QuickBarItemCantBeUsed
    };
    public AudioPooler AudioPooler;

    public GeneralSoundData GeneralSoundData;

    public void Play(GeneralSoundClip clip)
    {
      if (GeneralSoundData.Clips.TryGetValue(clip, out ClipInfo clipInfo))
      {
        // The clip's own mixer group is used when set; otherwise the data's default group is used.
        PlaySound(clipInfo.Clip, clipInfo.MixerGroup ? clipInfo.MixerGroup : GeneralSoundData.DefaultMixerGroup);
      }
      else if (ImpDeniedEvents.Contains(clip))
      {
        DialogImp.SpeechPlayer.Play(SoundType.Denied);
      }
      else
      { 
        Debug.LogWarning($"GeneralSoundData hasn't clip {clip}");
      }
    }

    private void PlaySound(AudioClip audioClip, UnityEngine.Audio.AudioMixerGroup mixerGroup = null)
    {
      var element = AudioPooler.GetAvailablePooledObject();

      // When the pool has no free player, the sound is dropped without a warning.
      if (element == null)
        return;

      element.PlayAudio(audioClip, mixerGroup);
    }
  }
}
