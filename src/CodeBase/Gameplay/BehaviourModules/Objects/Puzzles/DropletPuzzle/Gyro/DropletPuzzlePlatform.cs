/*
 * A selectable platform. On its first click it animates its sprite to the last frame, raises
 * OnSelected and plays its sound. Clicks while it is selected are ignored. Unselect clears the
 * flag and animates back to frame 0, so the platform can be chosen again.
 */
using System;
using CodeBase.View.Components.VisualFx;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Gyro
{
  public class DropletPuzzlePlatform : MonoBehaviour, IPointerClickHandler
  {
    public SpriteFxKeyFramePlayer Player;
    public DropletPuzzleMoverVertical Cube;
    public AudioSource AudioSource;
    private bool _selected;

    public Action<DropletPuzzlePlatform> OnSelected;

    public void OnPointerClick(PointerEventData eventData)
    {
      if (_selected)
      {
        return;
      }
      _selected = true;
      int to = Player.Sprites.Length - 1;
      Player.PlayTo(to);
      // Raised before the sound plays; the gyro listener unselects the other platforms during this
      // call.
      OnSelected?.Invoke(this);
      AudioSource.Play();
    }

    public void Unselect()
    {
      _selected = false;
      Player.PlayTo(0);
    }
  }
}
