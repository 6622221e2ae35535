/*
 * Main menu controller that wires its buttons, works out which saved profile can be continued and
 * switches between a Continue layout and a Start layout. Awake asks the progress service about
 * saved progress and ends, directly or after an asynchronous read, in one of the
 * RefreshProgressCaringButtons overloads. The profile chosen along the way is kept in
 * _selectedProfile, which ContinueGame copies into the current-profile service before entering
 * IntroState. Showcase buttons start the game from a fixed bootstrap config under the "__default"
 * profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Data;
using CodeBase.View.Controllers;
using CodeBase.View.Controllers.Profiles;
using Data.Services;
using Infrastructure.States;
using Infrastructure.States.GameStates;
using Sound;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using CodeBase.Data;
using CodeBase.Data.Services;

namespace View.Controllers
{
    public class MainMenuView : MonoBehaviour
    {
        public Button StartButton;
        public Button ContinueButton;
        public Button QuitButton;
        public Button SettingButton;

        public Button Showcase1Button;
        public Button Showcase2Button;
        public Button Showcase3Button;
        public Button Showcase4Button;
        public Button Showcase5Button;
        public Button Showcase6Button;
        public Button Showcase7Button;
        public Button Showcase8Button;
        public GameObject ShowcaseButtonsRoot;


        public CurrentProfile CurrentProfile;
        public GameObject SettingsView;
        public SelectProfileMenu SelectProfile;
        public CreateProfileMenu CreateProfile;
        
        private IReadWriteProgressService _progressService;
        private GameStateMachine _stateMachine;
        private CurrentProfileService _currentProfileService;
        
        /// <summary>
        /// Name of the profile the Continue button resumes, shown by the CurrentProfile widget; the
        /// profile checks set it only for progress whose version is not ignored.
        /// </summary>
        private string _selectedProfile;
        
        private const string Showcase1ConfigPath = "Common/Bootstrap/startShowcase1Config";
        private const string Showcase2ConfigPath = "Common/Bootstrap/startShowcase2Config";
        private const string Showcase3ConfigPath = "Common/Bootstrap/startShowcase3Config";
        private const string Showcase4ConfigPath = "Common/Bootstrap/startShowcase4Config";
        private const string Showcase5ConfigPath = "Common/Bootstrap/startShowcase5Config";
        private const string Showcase6ConfigPath = "Common/Bootstrap/startShowcase6Config";
        private const string Showcase7ConfigPath = "Common/Bootstrap/startShowcase7Config";
        private const string Showcase8ConfigPath = "Common/Bootstrap/startShowcase8Config";

        [Inject]
        public void Construct(IReadWriteProgressService progressService, 
            GameStateMachine stateMachine, 
            CurrentProfileService currentProfileService, 
            MusicService musicService,
            AmbientService ambientService)
        {
            _progressService = progressService;
            _stateMachine = stateMachine;
            _currentProfileService = currentProfileService;
        }
        
        private void Awake()
        {
            SubscribeButtons();
            // Showcase buttons get listeners, but their root starts hidden.
            ShowcaseButtonsRoot.SetActive(false);
            
            if (_progressService.HasAnyProgress())
            {
                // The current profile has saved progress, so the last used profile is selected and
                // read, and the loaded data decides the layout once the read completes.
                if (_progressService.HasProgress(_currentProfileService.Value))
                {
                    _selectedProfile = _progressService.LastUsedProfile();
                    _progressService.ReadOrInitialize(_progressService.LastUsedProfile())
                        .Done(RefreshProgressCaringButtons);
                }
                else
                {
                    // Otherwise every profile's progress is fetched and the last acceptable one is
                    // chosen.
                    _progressService.GetProfiles().Done(SelectValidProfile);
                }
            }
            else
            {
                // No saved progress at all, so only Start is offered.
                RefreshProgressCaringButtons(false);
            }

            Cursor.visible = true;
        }
        
         private void OnDestroy() => UnsubscribeButtons();

         private void StartGame() => _stateMachine.Enter<IntroState>();
         private void ContinueGame()
         {
             // Continue resumes whichever profile was last selected here by storing it as the
             // current profile before IntroState runs.
             _currentProfileService.Value = _selectedProfile;
             _stateMachine.Enter<IntroState>();
         }
         /// <summary>
         /// The earlier "__default" progress is deleted and that profile made current before the
         /// given config is loaded into it and IntroState entered.
         /// </summary>
         private void StartShowcase(string config)
         {
             _progressService.Delete("__default");
             _currentProfileService.Value = "__default";
             _progressService.LoadStartConfig(config);
             StartGame();
         }

         private void QuitGame() => Application.Quit();

         private void ShowSettings() => SettingsView.SetActive(true);

         /// <summary>
         /// Opens the profile picker on the current selection; the picker reports its choice back
         /// through RefreshSelectedProfile.
         /// </summary>
         private void ShowSelectProfile() => SelectProfile.Activate(_selectedProfile, RefreshSelectedProfile);

         private void ShowCreateProfile() => CreateProfile.gameObject.SetActive(true);
         
         private void SubscribeButtons()
         {
             QuitButton.onClick.AddListener(QuitGame);
             SettingButton.onClick.AddListener(ShowSettings);
             // Start opens profile creation instead of entering the game directly.
             StartButton.onClick.AddListener(ShowCreateProfile);
             ContinueButton.onClick.AddListener(ContinueGame);
             
             // Each lambda captures its own config path constant.
             Showcase1Button.onClick.AddListener(() => StartShowcase(Showcase1ConfigPath));
             Showcase2Button.onClick.AddListener(() => StartShowcase(Showcase2ConfigPath));
             Showcase3Button.onClick.AddListener(() => StartShowcase(Showcase3ConfigPath));
             Showcase4Button.onClick.AddListener(() => StartShowcase(Showcase4ConfigPath));
             Showcase5Button.onClick.AddListener(() => StartShowcase(Showcase5ConfigPath));
             Showcase6Button.onClick.AddListener(() => StartShowcase(Showcase6ConfigPath));
             Showcase7Button.onClick.AddListener(() => StartShowcase(Showcase7ConfigPath));
             Showcase8Button.onClick.AddListener(() => StartShowcase(Showcase8ConfigPath));
         }

         private void UnsubscribeButtons()
         {
             QuitButton.onClick.RemoveListener(QuitGame);
             SettingButton.onClick.RemoveListener(ShowSettings);
             StartButton.onClick.RemoveListener(ShowCreateProfile);
             ContinueButton.onClick.RemoveListener(ContinueGame);
             
             Showcase1Button.onClick.RemoveListener(() => StartShowcase(Showcase1ConfigPath));
             Showcase2Button.onClick.RemoveListener(() => StartShowcase(Showcase2ConfigPath));
             Showcase3Button.onClick.RemoveListener(() => StartShowcase(Showcase3ConfigPath));
             Showcase4Button.onClick.RemoveListener(() => StartShowcase(Showcase4ConfigPath));
             Showcase5Button.onClick.RemoveListener(() => StartShowcase(Showcase5ConfigPath));
             Showcase6Button.onClick.RemoveListener(() => StartShowcase(Showcase6ConfigPath));
             Showcase7Button.onClick.RemoveListener(() => StartShowcase(Showcase7ConfigPath));
             Showcase8Button.onClick.RemoveListener(() => StartShowcase(Showcase8ConfigPath));
         }
         
         /// <summary>
         /// Takes the last non-null entry, in the order the service returned them, whose version is
         /// not ignored. For example, entries [A with an accepted version, null, B with an ignored
         /// version] give A. If no entry qualifies, the menu falls back to the Start layout.
         /// </summary>
         private void SelectValidProfile(IEnumerable<ProgressData> progressData)
         {
             ProgressData lastUsedProgressData = progressData
                 .Where(progress => progress != null)
                 .LastOrDefault(VersionIsNotIgnored);

             if (lastUsedProgressData == null)
             {
                 RefreshProgressCaringButtons(false);
                 return;
             }
         
             // The version was already checked above, so this always sets _selectedProfile to that
             // entry's profile.
             SelectNextProfile(lastUsedProgressData, lastUsedProgressData.Profile);
             RefreshProgressCaringButtons(true);
         }

         /// <summary>
         /// Callback from the profile picker. A null choice or one without saved progress shows the
         /// Start layout; otherwise the profile is read, selected if its version is accepted, and
         /// the read data is passed on to decide the layout.
         /// </summary>
         private void RefreshSelectedProfile(string selectedProfile)
         {
             if (selectedProfile != null && _progressService.HasAnyProgress() && _progressService.HasProgress(selectedProfile))
             {
                 _progressService.ReadOrInitialize(selectedProfile)
                     .Then(progressData => SelectNextProfile(progressData, selectedProfile))
                     .Done(RefreshProgressCaringButtons);
             }
             else
             {
                 RefreshProgressCaringButtons(false);
             }
         }

         /// <summary>
         /// Progress saved with a version listed in IgnoredProgressDataVersions is treated as if it
         /// did not exist.
         /// </summary>
         private static bool VersionIsNotIgnored(ProgressData progressData) => 
             !IgnoredProgressDataVersions.IgnoredVersions.Contains(progressData.Version);

         /// <summary>
         /// Returns its input unchanged so it can sit in a promise chain between the read and the
         /// layout refresh.
         /// </summary>
         private ProgressData SelectNextProfile(ProgressData progressData, string selectedProfile)
         {
             if (VersionIsNotIgnored(progressData))
             {
                 _selectedProfile = selectedProfile;
             }

             return progressData;
         }

         /// <summary>
         /// Null data and an ignored version both count as no progress.
         /// </summary>
         private void RefreshProgressCaringButtons(ProgressData progressData) => 
             RefreshProgressCaringButtons(progressData != null && VersionIsNotIgnored(progressData));

         private void RefreshProgressCaringButtons(bool progressExists)
         {
             if (progressExists)
                 ButtonsWithProgress();
             else 
                 ButtonsEmptyProgress();
         }

         /// <summary>
         /// Hides the profile widget, since no profile can be resumed.
         /// </summary>
         private void ButtonsEmptyProgress()
         {
             ContinueButton.gameObject.SetActive(false);
             StartButton.gameObject.SetActive(true);
             CurrentProfile.gameObject.SetActive(false);
         }

         /// <summary>
         /// The CurrentProfile widget shows the selected name and opens the profile picker when
         /// used.
         /// </summary>
         private void ButtonsWithProgress()
         {
             ContinueButton.gameObject.SetActive(true);
             StartButton.gameObject.SetActive(false);
             CurrentProfile.Set(_selectedProfile, ShowSelectProfile);
         }
    }
}
