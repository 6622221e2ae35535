/*
 * Runs a one-shot library ritual as a chain of promises. The doors are hidden, then the candles
 * are lit and awaited until every candle's kill reporter resolves. After that the scene is
 * darkened, the bleed observer armed, the potions faded in and the potion observer armed. Each
 * frame, Update lets whichever observer is armed scan effects. When the potion observer resolves,
 * its result is combined with the bleed order and recorded on the player's dialog knowledge. Then
 * the potions, ritual statuses and observers are cleared and the doors shown again.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.CodeBase.Sound;
using CodeBase.View.Controllers.Enemies;
using Gameplay.EffectProcessing.Common;
using RSG;
using UnityEngine;
using UnityEngine.Events;
using View.Controllers.Items;
using Zenject;

namespace CodeBase.View.Controllers.Locations.OldMill {
  public class LibraryRitualDirector : MonoBehaviour {
    public GameObject Candles;
    public List<Door> RoomDoors;
    public GameObject Potions;
    public TechArt.PostProcessing.TorchCursor.TorchCursorToggle TorchCursorToggle;
    public Components.VisualFx.GlobalLightControl GlobalLightControl;
    public MinionController Raven;
    public MinionController Untransformed;
    public List<RitualPotionAffection> CorrectPotionAffections;
    public List<LibraryRitualParticipant> BleedOrder;

    public UnityEvent OnRitualFinished;

    private List<KillReporter> _fireReporters;
    private LibraryRitualBleedObserver _bleedObserver;
    private LibraryRitualPotionObserver _potionObserver;

    private EffectContext _effectContext;
    private bool _started;
    private ISoundService _soundService;
    private global::View.Controllers.Items.Inventory _inventory;

    /// <summary>
    /// Gives false before Awake has built the observer.
    /// </summary>
    public bool BleedsAreCorrect => _bleedObserver?.BleedsAppliedInCorrectOrder() ?? false;

    [Inject]
    private void Construct(EffectContext effectContext, ISoundService soundService, global::View.Controllers.Items.Inventory inventory) {
      _inventory = inventory;
      _soundService = soundService;
      _effectContext = effectContext;
    }

    private void Awake() {
      // The true argument includes inactive children, because the candles stay inactive until
      // StartCandles switches them on.
      _fireReporters = Candles.GetComponentsInChildren<KillReporter>(true).ToList();
      _potionObserver = new LibraryRitualPotionObserver(_effectContext, Raven, Untransformed, CorrectPotionAffections);
      _bleedObserver = new LibraryRitualBleedObserver(_effectContext, Raven, Untransformed, BleedOrder);
    }

    private void Update() {
      if(_potionObserver.Activated)
        _potionObserver.Observe();
      if(_bleedObserver.Activated)
        _bleedObserver.Observe();
    }

    public void StartRitual() {
      if (_started)
        return;
      
      // DisableDoors resolves at once, and the chain then waits on the candles, so darkness and
      // every later step run only after all candle reporters have resolved.
      DisableDoors()
        .Then(StartCandles)
        .Then(StartDarkness)
        .Then(ActivateBleedObserver)
        .Then(ActivatePotions)
        .Then(ActivatePotionEffectObserver)
        .Done();
      // Set as soon as the chain is started, so later calls return early even while the candles
      // are still pending.
      _started = true;
    }

    private IPromise StartCandles() {
      _fireReporters.ForEach(x => x.gameObject.SetActive(true));
      return Promise.All(_fireReporters.Select(x => x.KilledPromise));
    }

    private void StartDarkness() {
      GlobalLightControl.enabled = true;
      // Fades the ambient grey from 1 down to 0.5 over 1.5 seconds, with alpha kept at 0.
      LeanTween.value(gameObject, v => GlobalLightControl.AmbientColor = new Color(v,v,v,0), 1, .5f, 1.5f);
      TorchCursorToggle.Activate();
    }

    private IPromise DisableDoors() {
      RoomDoors.ForEach(x => x.Hidden = true);
      return Promise.Resolved();
    }

    private void ActivatePotions() {
      Potions.SetActive(true);
      var potionLoots = Potions.GetComponentsInChildren<GroundItemLootContainer>();
      for (int i = 0; i < potionLoots.Length; i++) {
        // Read into a local declared inside the loop, so each tween's lambda keeps its own
        // container.
        var potionLoot = potionLoots[i];
        // Fades each potion image from transparent white to opaque white over one second.
        LeanTween.value(gameObject, col => potionLoot.ImageFx.Color = col, new Color(1,1,1,0), Color.white, 1);
      }
    }

    private void ActivateBleedObserver() {
      _bleedObserver.Activate();
    }

    private void ActivatePotionEffectObserver() {
      // FinishRitual runs when the potion observer resolves, and the bleed order is only read at
      // that moment.
      _potionObserver.Activate().Done(FinishRitual);
    }

    private void FinishRitual(bool potionsAreCorrect) {
      EndDarkness();
      var hero = Player.Get;
      // The & operator evaluates both checks, and success needs the bleeds to be in order and the
      // potion set to match.
      if (_bleedObserver.BleedsAppliedInCorrectOrder() & potionsAreCorrect) {
        _soundService.PlaySolved();
        Debug.Log("Ritual done right");
        // Completed is set in both branches, and only Result differs.
        hero.Knowledge.Knowledge.DialogKnowledge.OldMill.RavenAndUntransformedRitualCompleted = true;
        hero.Knowledge.Knowledge.DialogKnowledge.OldMill.RavenAndUntransformedRitualResult =true;
      } else {
        Debug.Log("Ritual done horribly wrong");
        hero.Knowledge.Knowledge.DialogKnowledge.OldMill.RavenAndUntransformedRitualCompleted = true;
        hero.Knowledge.Knowledge.DialogKnowledge.OldMill.RavenAndUntransformedRitualResult =false;
      }
      
      // CleanUp runs before OnRitualFinished, so listeners see the doors restored and the ritual
      // potions removed.
      CleanUp();
      OnRitualFinished?.Invoke();
    }

    private void UnapplyRitualEffects() {
      // Each lookup may return null when the status is absent, and ?.With then skips it; otherwise
      // the entity is flagged as unapplied.
      Player.Get.Status(EffectTypeId.LibraryRitualHeroStatus)?.With(x => x.isUnapplied = true);
      Player.Get.Status(EffectTypeId.LibraryRitualRavenStatus)?.With(x => x.isUnapplied = true);
      Player.Get.Status(EffectTypeId.LibraryRitualUntransformedStatus)?.With(x => x.isUnapplied = true);
      Player.Get.Status(EffectTypeId.LibraryRitualHeroEffect)?.With(x => x.isUnapplied = true);
      Player.Get.Status(EffectTypeId.LibraryRitualRavenEffect)?.With(x => x.isUnapplied = true);
      Player.Get.Status(EffectTypeId.LibraryRitualUntransformedEffect)?.With(x => x.isUnapplied = true);
    }

    private void EndDarkness() {
      LeanTween.value(gameObject, v => GlobalLightControl.AmbientColor = new Color(v,v,v,0), .5f, 1, 1.5f)
        .setOnComplete(() => GlobalLightControl.enabled = false);
      TorchCursorToggle.Deactivate();
    }

    private void OnDisable() {
      // Restores lighting and the torch cursor through their immediate variants instead of
      // tweening.
      GlobalLightControl.ResetImmediate();
      TorchCursorToggle.DeactivateImmediate();
    }

    private void OnDestroy() {
      GlobalLightControl.ResetImmediate();
      TorchCursorToggle.DeactivateImmediate();
      // CleanUp also runs here, so destroying the object mid-ritual still removes the potions and
      // statuses and shows the doors.
      CleanUp();
    }

    private void CleanUp() {
      _inventory.RemoveItem(ItemPrototypeId.LibraryRitualPotion1);
      _inventory.RemoveItem(ItemPrototypeId.LibraryRitualPotion2);
      _inventory.RemoveItem(ItemPrototypeId.LibraryRitualPotion3);
      UnapplyRitualEffects();
      // The null-conditional calls allow for observers that were never created.
      _potionObserver?.CleanUp();
      _bleedObserver?.CleanUp();
      RoomDoors.ForEach(x => x.Hidden = false);
    }
  }
}
