/*
 * Opens the wiki window when the book button is clicked and keeps a new-entries marker in step
 * with the wiki service's unread state, refreshing it whenever the service reports a change.
 */
using CodeBase.Gameplay.Wiki;
using CodeBase.View.UI.WindowService;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace CodeBase.View.Controllers.Items {
  public class WikiBookController : MonoBehaviour {
    public Button BookButton;
    public GameObject NewEntriesIndicator;
    private IWindowService _windowService;
    private IWikiService _wikiService;

    [Inject]
    private void Construct(IWindowService windowService, IWikiService wikiService) {
      _wikiService = wikiService;
      _windowService = windowService;
    }

    private void Start() {
      BookButton.onClick.AddListener(OnBookClicked);
      _wikiService.Changed += UpdateIndicator;
      // Called once directly so the marker is correct before the first Changed event arrives.
      UpdateIndicator();
    }

    private void OnDestroy() {
      BookButton.onClick.RemoveListener(OnBookClicked);
      _wikiService.Changed -= UpdateIndicator;
    }

    private void OnBookClicked() {
      // The window always opens on the StrongStrikes entry.
      _windowService.Open<WikiId>(WindowTypeId.Wiki, WikiId.StrongStrikes);
    }

    private void UpdateIndicator() {
      NewEntriesIndicator.SetActive(_wikiService.HasUnreadEntries());
    }
  }
}
