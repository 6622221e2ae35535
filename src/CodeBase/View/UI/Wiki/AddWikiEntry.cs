/*
 * When enabled, adds the configured wiki entry through the wiki service if it has no such entry
 * yet. It then disables its own GameObject, so it acts once each time it is activated.
 */
using CodeBase.Gameplay.Wiki;
using CodeBase.View.UI.WindowService;
using UnityEngine;
using Zenject;

namespace CodeBase.View.UI.Wiki
{
    public class AddWikiEntry : MonoBehaviour
    {
        public WikiId EntryToAdd = WikiId.Deflect;
        private IWikiService _wikiService;
        
        [Inject]
        public void Construct(IWikiService wikiService, IWindowService windowService)
        {
            _wikiService = wikiService;
        }

        private void OnEnable()
        {
            if (_wikiService.GetEntry(EntryToAdd) == null)
            {
                _wikiService.AddEntry(EntryToAdd);
            }
            gameObject.SetActive(false);
        }
    }
}
