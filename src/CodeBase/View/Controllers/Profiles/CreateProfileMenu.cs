/*
 * Runs the profile-creation dialog. On enable it hides the main buttons, suggests the first free
 * "ProfileN" name and validates every edit of the name field, so OK is enabled only for a valid,
 * unused name. OK stores the name as the current profile and opens the difficulty menu, while Back
 * or Escape only close the dialog. Listeners added in OnEnable are removed in OnDisable, so the
 * dialog can be reopened without stacking handlers.
 */
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.Dialogs;
using CodeBase.Data.Services;
using Data.Services;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using WhitespaceExtensions = Assets.CodeBase.StaticData.Dialogs.WhitespaceExtensions;

namespace CodeBase.View.Controllers.Profiles
{
  public class CreateProfileMenu : MonoBehaviour
  {

    public GameObject MainButtons;
    public Assets.CodeBase.View.Controllers.DifficultyMainMenu DifficultyMainMenu;
    /// <summary>
    /// Used in the length check and also inserted into the too-long alert text.
    /// </summary>
    private const int MaxProfileNameLength = 16;
    public Button BackButton;
    public Button OkButton;
    public TMP_InputField Name;
    public TMP_Text Alert;
    /// <summary>
    /// A name containing any of these characters is rejected, and the same list, joined without
    /// separators, is shown in the alert.
    /// </summary>
    private static readonly char[] InvalidCharacters =
      {'"', '/', '\\', '[', ']', ':', ';', '|', '=', ',', '.', '+', '*', '?', '<', '>', '`', '’'};
    private ICurrentProfileService _currentProfile;
    private IReadWriteProgressService _readWriteProgressService;

    [Inject]
    public void Construct(ICurrentProfileService currentProfile, IReadWriteProgressService readWriteProgressService)
    {
      _currentProfile = currentProfile;
      _readWriteProgressService = readWriteProgressService;
    }

    private void Update()
    {
      if (Input.GetKeyUp(KeyCode.Escape))
        this.DeactivateGameObject();
    }

    private void OnEnable()
    {
      MainButtons.SetActive(false);
      BackButton.onClick.AddListener(Back);
      OkButton.onClick.AddListener(StartGame);
      // The text is set before the listener is added, so the suggested name is checked explicitly
      // to refresh the OK button and the alert.
      Name.text = InitialProfileName();
      Name.onValueChanged.AddListener(ValidateName);
      ValidateName(Name.text);
    }

    /// <summary>
    /// Counts up from 1 until a name is not among the stored profiles. For example, with Profile1
    /// and Profile2 saved it returns "Profile3".
    /// </summary>
    private string InitialProfileName()
    {
      int i = 1;
      string initialName;
      while (_readWriteProgressService.Profiles.Contains(initialName = $"Profile{i}"))
      {
        i++;
      }

      return initialName;
    }

    private void OnDisable()
    {
      MainButtons.SetActive(true);
      BackButton.onClick.RemoveListener(Back);
      OkButton.onClick.RemoveListener(StartGame);
      Name.onValueChanged.RemoveListener(ValidateName);
    }

    private void ValidateName(string profile)
    {
      // The checks run in a fixed order and the first failure wins, so a 20-character name with
      // spaces reports TooBig, not ContainsSpaces.
      ValidationResult CheckProfile()
      {
        if (string.IsNullOrEmpty(profile))
          return ValidationResult.Empty;

        if (profile.Length > MaxProfileNameLength)
          return ValidationResult.TooBig;

        if (profile.Contains(" ") || WhitespaceExtensions.Blank(profile))
          return ValidationResult.ContainsSpaces;

        if (!profile.ContainsNoneOf(InvalidCharacters))
          return ValidationResult.ContainsInvalidCharacters;
        
        // The comparison ignores case, so "Any" and "ANY" are refused as well.
        if (profile.ToLower() == "any")
          return ValidationResult.NotAllowed;
        
        // This check runs last, so only a name that passed every other check is compared against
        // the existing profiles.
        if (_readWriteProgressService.Profiles.Contains(profile))
          return ValidationResult.Exists;

        return ValidationResult.Ok;
      }

      // Maps each failure to a localized message. The formatted messages insert the length limit,
      // the character list or the typed name, and Ok maps to an empty string.
      string AlertText(ValidationResult result)
      {
        if (result == ValidationResult.Empty)
          return "MainMenu/alert/profile_name_not_empty".LocalizeOrWarnAndUseTerm();

        if (result == ValidationResult.ContainsSpaces)
          return "MainMenu/alert/profile_name_not_whitespace".LocalizeOrWarnAndUseTerm();

        if (result == ValidationResult.TooBig)
          return string.Format("MainMenu/alert/profile_name_max_characters".LocalizeOrWarnAndUseTerm(),
            MaxProfileNameLength);

        if (result == ValidationResult.NotAllowed)
          return string.Format("MainMenu/alert/profile_name_not_allowed".LocalizeOrWarnAndUseTerm(),
            profile);

        if (result == ValidationResult.ContainsInvalidCharacters)
          return string.Format("MainMenu/alert/profile_name_not_contain".LocalizeOrWarnAndUseTerm(),
            string.Join("", InvalidCharacters));
        
        if (result == ValidationResult.Exists)
          return string.Format(
            "MainMenu/alert/profile_name_already_exists".LocalizeOrWarnAndUseTerm(),
            profile);

        return "";
      }

      ValidationResult validationResult = CheckProfile();
      string alertText = AlertText(validationResult);

      // OK is clickable only for a valid name, and the alert is visible exactly when the name is
      // not valid.
      OkButton.interactable = validationResult == ValidationResult.Ok;
      Alert.enabled = validationResult != ValidationResult.Ok;
      Alert.text = alertText;
    }

    private void StartGame()
    {
      // The name has passed validation here, because OK is interactable only after the last check
      // returned Ok.
      _currentProfile.Value = Name.text;
      DifficultyMainMenu.gameObject.SetActive(true);
      this.DeactivateGameObject();
    }

    private void Back() => this.DeactivateGameObject();

    private enum ValidationResult
    {
      Ok,
      Empty,
      TooBig,
      NotAllowed,
      ContainsSpaces,
      ContainsInvalidCharacters,
      Exists,
    }
  }
}
