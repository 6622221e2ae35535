/*
 * Each frame, L opens the lore panel for the item in the active tooltip. H, while that item is a
 * ring, adds the Vibrance wiki entry and opens the wiki window on it.
 */
using CodeBase.Gameplay.Wiki;
using CodeBase.View.Core.Lore;
using CodeBase.View.UI.WindowService;
using Assets.CodeBase.Gameplay.Mechanics.Items.Rings;
using UnityEngine;
using Zenject;

namespace CodeBase.View.Core.Tooltip
{
  public class TooltipsHints : MonoBehaviour
  {
    public Tooltips Tooltips;
    public LoreController LoreController;
    private IWikiService _wikiService;
    private IWindowService _windowService;

    [Inject]
    public void Construct(IWindowService windowService, IWikiService wikiService)
    {
      _windowService = windowService;
      _wikiService = wikiService;
    }
    public void Update()
    {
      if (Input.GetKeyUp(KeyCode.L) && Tooltips.ActiveItem != null)
      {
        LoreController.Show(Tooltips.ActiveItem);
      }

      // Only rings open this wiki page, and only while a tooltip is showing one.
      if (Input.GetKeyUp(KeyCode.H) && Tooltips.ActiveItem is Ring)
      {
        // The entry is added before the wiki window is opened on it.
        _wikiService.AddEntry(WikiId.Vibrance, false);
        _windowService.Open<WikiId>(WindowTypeId.Wiki, WikiId.Vibrance);
      }
    }
  }
}
