/*
 * Lists saved profiles and lets the player pick, continue with, create or delete one. Activate
 * stores the preselected profile and a close callback, shows the menu and builds one item per
 * loaded profile. Clicking an item only marks it selected. Delete first switches into a deletion
 * mode, and a second press removes the selected profile. Close destroys every item and hands the
 * selection to the callback, so the list is rebuilt on the next Activate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using CodeBase.Data;
using CodeBase.Data.Services;
using Data.Services;
using Infrastructure.States;
using Infrastructure.States.GameStates;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Object = UnityEngine.Object;

namespace CodeBase.View.Controllers.Profiles
{
  public class SelectProfileMenu : MonoBehaviour
  {
    /// <summary>
    /// This is the profile limit: the create button is disabled once this many items are listed.
    /// </summary>
    private const int CountProfiles = 5;
    private readonly List<ProfileItemView> _profiles = new List<ProfileItemView>();

    public GameObject MainButtons;
    public Button BackButton;
    public Button DeleteButton;
    public Button CreateProfileButton;
    public Button CancelButton;
    public Button ContinueButton;
    public GameObject Layout;
    public ProfileItemView ItemTemplate;
    public CreateProfileMenu CreateProfile;
    private IReadWriteProgressService _readWriteProgressService;
    public List<GameObject> ActivateInDeletionState;
    public List<GameObject> DeactivateInDeletionState;
    private ICurrentProfileService _currentProfileService;

    private GameStateMachine _stateMachine;
    private bool _isInDeletionState;
    private Action<string> _onClose;
    private string _selectedProfile;

    [Inject]
    public void Construct(IReadWriteProgressService readWriteProgressService, ICurrentProfileService currentProfileService, GameStateMachine stateMachine)
    {
      _stateMachine = stateMachine;
      _readWriteProgressService = readWriteProgressService;
      _currentProfileService = currentProfileService;
    }

    public void Activate(string selectedProfile, Action<string> onClose)
    {
      _onClose = onClose;
      _selectedProfile = selectedProfile;
      gameObject.SetActive(true);
      _readWriteProgressService.GetProfiles().Done(CreateProfileItems);
      CancelButton.gameObject.SetActive(false);
    }

    private void CreateProfileItems(IEnumerable<ProgressData> progressData)
    {
      // Null entries and saves whose version is in the ignored list are skipped, so they get no
      // item and do not count toward the limit.
      foreach (ProgressData data in progressData
        .Where(x => x != null)
        .Where(VersionIsNotIgnored))
      {
        ProfileItemView item = ProjectContext.Instance.Container.InstantiatePrefabForComponent<ProfileItemView>(
          ItemTemplate, Layout.transform);
        Sprite screenshot = LoadScreenshot(data);
        item.Set(data.Profile, data.Profile == _selectedProfile, Select, screenshot,
          data.ProfileData?.SecondPlayed ?? 0);
        _profiles.Add(item);
      }

      CreateProfileButton.interactable = _profiles.Count < CountProfiles;
    }

    private static bool VersionIsNotIgnored(ProgressData progressData) =>
      !IgnoredProgressDataVersions.IgnoredVersions.Contains(progressData.Version);

    private static Sprite LoadScreenshot(ProgressData data)
    {
      // Returns null when there is no profile data or no file at ScreenPath, and the item then
      // keeps its default image.
      if (data.ProfileData == null || !File.Exists(data.ProfileData.ScreenPath))
        return null;
      
      byte[] fileData = File.ReadAllBytes(data.ProfileData.ScreenPath);
      // LoadImage replaces the size and format given here with those of the decoded image. The
      // sprite covers the whole texture, with its pivot at the bottom-left corner.
      Texture2D tex = new Texture2D(204, 128, TextureFormat.DXT1, false);
      tex.LoadImage(fileData);
      return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2());
    }

    private void Update()
    {
      if (Input.GetKeyUp(KeyCode.Escape)) 
        OnBackClick();
    }

    private void OnEnable()
    {
      MainButtons.SetActive(false);
      BackButton.onClick.AddListener(OnBackClick);
      DeleteButton.onClick.AddListener(OnDeleteClick);
      CancelButton.onClick.AddListener(OnCancelDeletionClick);
      CreateProfileButton.onClick.AddListener(OnCreateNewClick);
      ContinueButton.onClick.AddListener(OnContinueClick);
    }

    private void OnDisable()
    {
      MainButtons.SetActive(true);
      BackButton.onClick.RemoveListener(OnBackClick);
      DeleteButton.onClick.RemoveListener(OnDeleteClick);
      CancelButton.onClick.RemoveListener(OnCancelDeletionClick);
      CreateProfileButton.onClick.RemoveListener(OnCreateNewClick);
      ContinueButton.onClick.RemoveListener(OnContinueClick);
    }

    private void OnBackClick()
    {
      // Back and Escape first leave deletion mode, and they close the menu only from normal mode.
      if (_isInDeletionState)
        TurnDeletionState(false);
      else
        Close();
    }

    private void OnCancelDeletionClick() => 
      TurnDeletionState(false);

    private void OnCreateNewClick() => 
      CreateProfile.gameObject.SetActive(true);

    private void OnDeleteClick()
    {
      if (_isInDeletionState)
      {
        _readWriteProgressService.Delete(_selectedProfile);
        ProfileItemView profileItemView = _profiles.Find(x => x.Profile == _selectedProfile);
        _profiles.Remove(profileItemView);
        profileItemView.Destroy();

        _selectedProfile = null;
        // After a deletion, the first remaining item becomes both the selection and the current
        // profile, or the menu closes if no items remain.
        SelectNextOrClose();
        // A deletion frees a slot, so creating a profile may be allowed again.
        CreateProfileButton.interactable = _profiles.Count < CountProfiles;
        TurnDeletionState(false);
      }
      else
      {
        TurnDeletionState(true);
      }
    }

    private void OnContinueClick()
    {
      // The selected profile becomes current before the state machine moves to the intro state.
      _currentProfileService.Value = _selectedProfile;
      _stateMachine.Enter<IntroState>();
    }

    private void Select(string profile)
    {
      _selectedProfile = profile;
      RefreshProfileItems();
    }

    /// <summary>
    /// Swaps the two object groups, then pushes the mode and the selection to every item's
    /// Animator.
    /// </summary>
    private void TurnDeletionState(bool on)
    {
      _isInDeletionState = on;
      foreach (GameObject go in DeactivateInDeletionState)
        go.SetActive(!on);

      foreach (GameObject go in ActivateInDeletionState)
        go.SetActive(on);

      RefreshProfileItems();
    }

    private void RefreshProfileItems()
    {
      foreach (ProfileItemView profileItemView in _profiles)
      {
        profileItemView.MarkSelected(_selectedProfile == profileItemView.Profile);
        profileItemView.EnterDeletionState(_isInDeletionState);
      }
    }

    private void SelectNextOrClose()
    {
      if (!_profiles.Any())
      {
        Close();
        return;
      }

      _selectedProfile = _profiles.First().Profile;
      _currentProfileService.Value = _selectedProfile;
      RefreshProfileItems();
    }

    private void Close()
    {
      // Iterates backwards so RemoveAt does not shift items that have not been visited yet.
      for (int i = _profiles.Count - 1; i >= 0; i--)
      {
        Destroy(_profiles[i].gameObject);
        _profiles.RemoveAt(i);
      }

      _onClose?.Invoke(_selectedProfile);
      // The callback is cleared after it runs, so a later Close without a new Activate does not
      // call it again.
      _onClose = null;
      this.DeactivateGameObject();
    }
  }
}
