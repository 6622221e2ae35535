/*
 * When enabled, makes sure the configured wiki entry exists and opens the Wiki window with that id
 * as its payload. It then disables its GameObject, so it triggers once per activation.
 */
using CodeBase.Gameplay.Wiki;
using CodeBase.View.UI.WindowService;
using UnityEngine;
using Zenject;

namespace CodeBase.View.UI.Wiki
{
    public class OpenWikiEntry : MonoBehaviour
    {
        public WikiId EntryToOpen = WikiId.Deflect;
        private IWikiService _wikiService;
        private IWindowService _windowService;
        
        [Inject]
        public void Construct(IWikiService wikiService, IWindowService windowService)
        {
            _windowService = windowService;
            _wikiService = wikiService;
        }

        private void OnEnable()
        {
            if (_wikiService.GetEntry(EntryToOpen) == null)
            {
                _wikiService.AddEntry(EntryToOpen);
            }

            // Needs the Wiki window to be a PayloadedWindow<WikiId>; otherwise the window service
            // only logs an error.
            _windowService.Open(WindowTypeId.Wiki, EntryToOpen);
            gameObject.SetActive(false);
        }
    }
}
