/*
 * Joins selectable platforms and direction buttons into one control. Selecting a platform records
 * it and unselects every other platform, so at most one stays selected. A button click moves the
 * selected platform's cube by the button's DirectionY, when a platform is selected. It then plays
 * the gyro animation forward for positive directions and backward otherwise. Handlers are
 * subscribed in Awake and removed in OnDestroy.
 */
using System;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Gyro
{
  public class DropletPuzzleGyro : MonoBehaviour
  {
    public DropletPuzzlePlatform[] Platforms = Array.Empty<DropletPuzzlePlatform>();
    public DropletPuzzleGyroButton[] Buttons = Array.Empty<DropletPuzzleGyroButton>();
    public DropletPuzzleGyroAnimation GyroAnimation;
    public DropletPuzzlePlatform SelectedPlatform;

    private void Awake()
    {
      foreach (DropletPuzzlePlatform platform in Platforms)
      {
        platform.OnSelected += OnPlatformSelected;
      }
      foreach (DropletPuzzleGyroButton button in Buttons)
      {
        button.OnClicked += OnButtonClicked;
      }
    }

    private void OnButtonClicked(DropletPuzzleGyroButton button)
    {
      if (SelectedPlatform != null)
      {
        // With no platform selected, the click still plays the animation but moves nothing.
        SelectedPlatform.Cube.Move(button.DirectionY);
      }

      if (button.DirectionY > 0)
      {
        GyroAnimation.PlayForward();
      }
      else
      {
        GyroAnimation.PlayBackward();
      }
    }

    private void OnPlatformSelected(DropletPuzzlePlatform platform)
    {
      SelectedPlatform = platform;
      foreach (DropletPuzzlePlatform plat in Platforms)
      {
        // The newly selected platform is skipped so it keeps its selected state.
        if (plat != platform)
        {
          plat.Unselect();
        }
      }
    }

    private void OnDestroy()
    {
      foreach (DropletPuzzlePlatform platform in Platforms)
      {
        platform.OnSelected -= OnPlatformSelected;
      }
      foreach (DropletPuzzleGyroButton button in Buttons)
      {
        button.OnClicked -= OnButtonClicked;
      }
    }
  }
}
