/*
 * Shows the wiki as a list of buttons for each entry the wiki service reports as known, with a
 * detail pane for the selected entry. The pane holds a title, an optional subtitle, a description
 * and a video. Set may pass an entry id to open at, and OnStart creates the buttons and selects
 * that entry or the first one. Selecting an entry marks it read through the service, and the
 * detail text is redrawn whenever localization changes. The Back button and Escape both close the
 * window through the window service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.Wiki;
using CodeBase.View.UI.WindowService;
using I2.Loc;
using Sound;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Zenject;

namespace CodeBase.View.UI.Wiki
{
    public class WikiWindow : PayloadedWindow<WikiId>
    {
        public Button BackButton;
        public WikiEntryButton EntryButtonPrefab;
        public Transform EntryContainer;
        public Transform EntriesRoot;
        public TextMeshProUGUI TitleText;
        public TextMeshProUGUI SubtitleText;
        public TextMeshProUGUI DescriptionText;
        public VideoPlayer VideoPlayer;

        private readonly List<WikiEntryButton> _entries = new();
        private WikiEntryButton _selectedEntryButton;
        private IWikiService _wikiService;
        private IWindowService _windowService;
        /// <summary>
        /// Id requested through Set, kept so it can be applied once the entry buttons exist.
        /// </summary>
        private WikiId? _idToStartWith;
        private Assets.CodeBase.Sound.ISoundService _sounds;

        [Inject]
        private void Construct(IWikiService wikiService, IWindowService windowService, Assets.CodeBase.Sound.ISoundService sounds)
        {
            _windowService = windowService;
            _wikiService = wikiService;
            _sounds = sounds;
        }

        /// <summary>
        /// If this runs before OnStart, no buttons exist yet and the lookup finds nothing;
        /// SelectStartingOrFirst then applies the stored id.
        /// </summary>
        public override void Set(WikiId idToChoose)
        {
            _idToStartWith = idToChoose;
            SelectEntry((WikiId)_idToStartWith);
        }

        protected override void OnStart()
        {
            base.OnStart();

            _sounds.SoundUI.Play(GeneralSoundClip.OpenWiki);
            BackButton.onClick.AddListener(OnBackClicked);
            LocalizationManager.OnLocalizeEvent += RefreshEntryDescription;

            CreateEntries();
            SelectStartingOrFirst();
        }

        /// <summary>
        /// Escape closes the window the same way as the Back button, including the close sound.
        /// </summary>
        public void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape)) {
                OnBackClicked();
            }
        }

        protected override void OnDestroying()
        {
            BackButton.onClick.RemoveListener(OnBackClicked);
            LocalizationManager.OnLocalizeEvent -= RefreshEntryDescription;
        }

        private void OnBackClicked()
        {
            _sounds.SoundUI.Play(GeneralSoundClip.CloseWiki);
            _windowService.Close(Type);
        }

        private void CreateEntries()
        {
            foreach (WikiEntry entry in _wikiService.GetKnownEntries())
            {
                WikiEntryButton wikiEntryButton = Instantiate(EntryButtonPrefab, EntriesRoot);
                wikiEntryButton.Set(entry, SelectEntry);
                _entries.Add(wikiEntryButton);
            }
        }

        private void SelectStartingOrFirst()
        {
            if (_idToStartWith.HasValue)
            {
                SelectEntry(_idToStartWith.Value);
            }
            else
            {
                // With no requested id the first button is chosen; First throws if the service
                // reported no known entries.
                SelectEntry(_entries.First());
            }
        }

        /// <summary>
        /// An id with no matching button is ignored, and the current selection stays as it is.
        /// </summary>
        private void SelectEntry(WikiId id)
        {
            var foundEntry = _entries.Find(x => x.Id == id);

            if (foundEntry != null)
            {
                SelectEntry(foundEntry);
            }
        }

        private void SelectEntry(WikiEntryButton selectedEntryButton)
        {
            _selectedEntryButton?.MarkSelected(false);
            _selectedEntryButton = selectedEntryButton;
            _selectedEntryButton.MarkSelected(true);

            // Calls ReadEntry only on an entry's first view; entries already read are left alone.
            if (!_wikiService.GetEntry(_selectedEntryButton.Id).Read)
            {
                _wikiService.ReadEntry(_selectedEntryButton.Id);
            }

            RefreshEntryDescription();
            RefreshEntryPosition();
        }

        private void RefreshEntryDescription()
        {
            WikiEntry entry = _wikiService.GetEntry(_selectedEntryButton.Id);

            if (entry != null)
            {
                // When GetTranslation gives null, the entry's own Title is shown instead;
                // description and subtitle use the same fallback.
                TitleText.text = LocalizationManager.GetTranslation(entry.TitleTerm) ?? entry.Title;
                
                DescriptionText.text = LocalizationManager.GetTranslation(entry.DescriptionTerm) ??
                                       entry.Description;

                // The untranslated Subtitle decides visibility: an empty one hides the subtitle
                // object and skips its translation.
                bool isSubtitleEmpty = entry.Subtitle.IsNullOrEmpty();
                SubtitleText.gameObject.SetActive(!isSubtitleEmpty);
                
                if (!isSubtitleEmpty)
                {
                    SubtitleText.text = LocalizationManager.GetTranslation(entry.SubtitleTerm) ?? entry.Subtitle;
                }

                VideoPlayer.clip = entry.Clip;
            }
        }

        private void RefreshEntryPosition()
        {
            // Sets only the container's local y to 0, keeping x and z, each time an entry is
            // selected.
            Vector3 entryPosition = EntryContainer.localPosition;
            entryPosition.y = 0;
            EntryContainer.localPosition = entryPosition;
        }
    }
}
