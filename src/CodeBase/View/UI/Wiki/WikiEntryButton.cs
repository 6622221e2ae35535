/*
 * A button for one wiki entry. Set binds the entry and the click callback, then fills the title
 * text and colour. Clicks pass this button to the callback. A change of language re-renders the
 * title. The listeners are added in Start and removed in OnDestroy.
 */
using System;
using CodeBase.Gameplay.Wiki;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CodeBase.View.UI.Wiki
{
    public class WikiEntryButton : MonoBehaviour
    {
        public WikiId Id;
        public Button Button;
        public TextMeshProUGUI Title;
        public Color Selected;
        public Color Read;
        public Color New;
        private Action<WikiEntryButton> _onClicked;
        private WikiEntry _wikiEntry;
        
        private void Start()
        {
            Button.onClick.AddListener(OnButtonClicked);
            LocalizationManager.OnLocalizeEvent += RefreshLocalization;
        }

        private void OnDestroy()
        {
            Button.onClick.RemoveListener(OnButtonClicked);
            LocalizationManager.OnLocalizeEvent -= RefreshLocalization;
        }

        public void Set(WikiEntry wikiEntry, Action<WikiEntryButton> onClicked)
        {
            Id = wikiEntry.Id;
            _wikiEntry = wikiEntry;
            _onClicked = onClicked;
            Refresh(wikiEntry);
            
        }

        public void MarkSelected(bool selected)
        {
            // Deselecting always uses Read, even for an entry whose title showed New before.
            Title.color = selected ? Selected : Read;
        }
        
        private void Refresh(WikiEntry wikiEntry)
        {
            // Falls back to the entry's raw Title when no translation for TitleTerm is returned.
            Title.text = LocalizationManager.GetTranslation(wikiEntry.TitleTerm) ?? wikiEntry.Title;
            Title.color = wikiEntry.Read ? Read : New;
        }

        private void RefreshLocalization()
        {
            // The language can change before Set has been called, when no entry is bound yet.
            if (_wikiEntry != null)
            {
                Refresh(_wikiEntry);
            }
        }

        private void OnButtonClicked()
        {
            _onClicked?.Invoke(this);
        }
    }
}
