/*
 * Shows a list of dialogue choices using a pool of PlayerLineItem entries that only grows. Show
 * refreshes and activates existing entries, hides surplus ones, instantiates any that are missing,
 * then activates the dialog. Clicking an entry plays a sound, hides the dialog and runs that
 * option's callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Sound;
using Sound;
using UnityEngine;
using Zenject;

namespace View.UI.PlayerLines
{
    public class PlayerLinesDialog : MonoBehaviour
    {
        public PlayerLineItem EntryPrefab;
        public RectTransform EntriesContainer;

        private ISoundService _sounds;

        public bool IsActive => gameObject.activeInHierarchy;

        private readonly List<PlayerLineItem> _entries = new List<PlayerLineItem>();

        [Inject]
        public void Construct(ISoundService sounds) =>
            _sounds = sounds;

        public void Show(List<PlayerLineOption> options)
        {
            // With 3 pooled entries and 5 options, the first 3 are refreshed and 2 are
            // instantiated; with 2 options, 2 are refreshed and the third is hidden.
            int optionsCount = Math.Min(options.Count, _entries.Count);

            for (var i = 0; i < optionsCount; i++)
            {
                _entries[i].gameObject.SetActive(true);
                PlayerLineOption option = options[i];
                SetDataToEntry(_entries[i], option);
            }

            if (_entries.Count > options.Count)
            {
                for (int i = options.Count; i < _entries.Count; i++)
                    _entries[i].gameObject.SetActive(false);
            }
            else
            {
                for (int i = _entries.Count; i < options.Count; i++)
                    AddItemEntry(options[i]);
            }

            gameObject.SetActive(true);
        }

        public void Hide() =>
            gameObject.SetActive(false);

        private void SetDataToEntry(PlayerLineItem entry, PlayerLineOption option)
        {
            // Term is set before SetText because SetText copies it into the localiser; the click
            // lambda captures this option and replaces the entry's previous one.
            entry.Term = option.Term;
            entry.SetText(option.Text);
            entry.ClickAction = _ => OnItemClick(option);
            entry.IsUsed = option.Used;
        }

        private void AddItemEntry(PlayerLineOption option)
        {
            PlayerLineItem instance = Instantiate(EntryPrefab, EntriesContainer);
            SetDataToEntry(instance, option);
            _entries.Add(instance);
        }

        private void OnItemClick(PlayerLineOption option)
        {
            _sounds.SoundUI.Play(GeneralSoundClip.HeroChoseDialogOption);
            // Hide runs before OnChosen, so a callback that calls Show again leaves the dialog
            // visible.
            Hide();
            option.OnChosen.Invoke();
        }
    }
}
