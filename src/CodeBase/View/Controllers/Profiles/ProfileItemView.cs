/*
 * Shows one saved profile in the selection list: its name, play time and optional screenshot, with
 * the selected and deletion states driven through Animator bools. A click calls back with the
 * profile name given to Set, so Set must run before the item is clicked.
 */
using Assets.CodeBase.StaticData.Dialogs;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace CodeBase.View.Controllers.Profiles
{
  public class ProfileItemView : MonoBehaviour
  {
    public TextMeshProUGUI ProfileName;
    public TextMeshProUGUI TotalPlayed;
    public Image Snapshot;
    [FormerlySerializedAs("SelectButton")] public Button Button;
    public string Profile { get; private set; }

    /// <summary>
    /// The parameter hashes are computed once per instance, so the Animator calls avoid string
    /// lookups.
    /// </summary>
    private readonly int _selectedStateHash = Animator.StringToHash("Selected");
    private readonly int _deletedStateHash = Animator.StringToHash("DeletedState");

    private Action<string> _selected;
    public Animator Animator;

    public void Set(string profile, bool isSelected, Action<string> selected, Sprite screenshot, double totalSeconds)
    {
      Profile = profile;
      _selected = selected;
      TotalPlayed.text = string.Format("MainMenu/profiles/play_time".LocalizeOrWarnAndUse("Play time: {0}"), PlayTime(totalSeconds));
      // With no screenshot, the sprite already on the Image is kept.
      if (screenshot != null)
        Snapshot.sprite = screenshot;
      MarkSelected(isSelected);
      ProfileName.text = profile;
    }

    /// <summary>
    /// Hours count the whole total and are not capped at 24, so 90061 seconds gives "25h 1m".
    /// </summary>
    private static string PlayTime(double totalSeconds)
    {
      TimeSpan time = TimeSpan.FromSeconds(totalSeconds);
      return $"{(int)time.TotalHours}h {time.Minutes}m";
    }

    public void MarkSelected(bool isSelected) => Animator.SetBool(_selectedStateHash, isSelected);

    public void EnterDeletionState(bool isDeleted) => 
      Animator.SetBool(_deletedStateHash, isDeleted);

    private void OnEnable()
    {
      Button.onClick.AddListener(OnSelected);
    }

    private void OnDisable()
    {
      Button.onClick.RemoveListener(OnSelected);
    }

    private void OnSelected() => 
      _selected.Invoke(Profile);
  }
}
