/*
 * A MonoBehaviour that plays the StageDialogController on the same GameObject when the
 * LootController's close callback reports a set of items containing one whose PrototypeId matches
 * the configured ItemPrototypeId, cast to int. It subscribes to OnCloseCallback while enabled and
 * unsubscribes when disabled. Each matching item in the set calls ActivateDialog, so two matching
 * items call Play twice. Play runs only while the controller is active and enabled.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.CodeBase.View.Controllers.StageDialogs;
using UnityEngine;
using Zenject;

namespace Gameplay.Dialogs.StageDialogs.Triggers
{
  [RequireComponent(typeof(StageDialogController))]
  public class OnItemLootedDialogTrigger : MonoBehaviour
  {
    public ItemPrototypeId ItemPrototypeId;
    
    private LootController _lootController;
    private StageDialogController _controller;
    
    [Inject]
    private void Construct(LootController lootController) => 
      _lootController = lootController;
    
    private void Start() => 
      _controller = GetComponent<StageDialogController>();

    private void OnEnable() => 
      _lootController.OnCloseCallback += ItemsTaken;

    private void OnDisable() => 
      _lootController.OnCloseCallback -= ItemsTaken;

    private void ItemsTaken(HashSet<Item> items)
    {
      foreach (var item in items) 
        if (item.PrototypeId == (int) ItemPrototypeId) 
          ActivateDialog();
    }

    private void ActivateDialog()
    {
      if (_controller.isActiveAndEnabled) 
        _controller.Play();
    }
  }
}
