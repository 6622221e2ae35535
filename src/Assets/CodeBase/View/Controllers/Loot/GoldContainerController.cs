/*
 * Shows a clickable pile of gold whose sprite size follows its amount, and moves that gold into
 * the player's inventory when it is clicked within range. Each pile registers itself with
 * GoldWatcherService on Start and unregisters when picked up, so the watcher can save it. Set
 * picks one of three sprite variants, and Drop places, fills and animates a newly dropped pile.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Common;
using Assets.CodeBase.Data;
using Assets.CodeBase.Gameplay.Mechanics.Services.Geometry;
using Assets.CodeBase.View.Components;
using Common;
using Infrastructure.Identifiers;
using System;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.StaticData.Dialogs;
using UnityEngine;
using View.Components.Sounds;
using View.SceneText;
using View.TechArt;
using View.Controllers.Loot;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Loot
{
  public class GoldContainerController : LootContainerController
  {
    public UIImageSpriteFx BigGoldDropFx;
    public UIImageSpriteFx MedGoldDropFx;
    public UIImageSpriteFx SmallGoldDropFx;
    public PlayRandomSound DropSound;

    private UIImageSpriteFx[] _allFxs;
    private GoldWatcherService _goldWatcherService;
    private UniqueId _uniqueId;
    private MaterialOutline[] _materialsOutline;
    private SceneTextMaker _textMaker;

    public UniqueId UniqueId => this.GetOrAddComponent(ref _uniqueId);

    public int GoldAmount => LootContainer.Gold;

    [Inject]
    public void Construct(GoldWatcherService goldWatcherService, SceneTextMaker textMaker)
    {
      _goldWatcherService = goldWatcherService;
      _textMaker = textMaker;
    }

    protected override void OnAwake()
    {
      base.OnAwake();
      CacheFxAndOutlinesIfNeeded();
    }

    protected override void OnStart()
    {
      base.OnStart();

      // Only an unset id is replaced, so an id assigned before Start is kept.
      if (UniqueId.Unset)
        UniqueId.GenerateNewId();

      _goldWatcherService.Register(this);
    }

    private void CacheFxAndOutlinesIfNeeded()
    {
      if(_allFxs == null)
        _allFxs = new[] { SmallGoldDropFx, MedGoldDropFx, BigGoldDropFx };

      if(_materialsOutline == null)
        CreateMaterialCache();
    }

    private void CreateMaterialCache()
    {
      _materialsOutline = new MaterialOutline[_allFxs.Length];

      for (int i = 0; i < _allFxs.Length; i++)
      {
        // Each variant gets its own copy of its material, so outline changes on this pile do not
        // alter the material shared with other piles.
        _allFxs[i].Image.material = new Material(_allFxs[i].Image.material);
        _materialsOutline[i] = new MaterialOutline(_allFxs[i].Image.material);

        if (_allFxs[i] == ImageFx)
          MaterialOutline = _materialsOutline[i];
      }
    }

    public override void Set(LootContainer lootContainer)
    {
      base.Set(lootContainer);

      // Every 25 gold moves one size up, clamped to the last variant. For example, 10 gold gives
      // index 0 (small) and 30 gives 1 (medium). 200 gives 8, which is clamped to 2 (big).
      int activeIndex = LootContainer.Gold / 25;
      
      // In case Set runs before OnAwake, the caches are built here on demand.
      CacheFxAndOutlinesIfNeeded();

      SetImageFxAndOutline(Math.Min(_allFxs.Length - 1, activeIndex));
    }

    protected override void ProcessClick()
    {
      if(LootContainer.Gold < 1)
        throw new Exception($"{nameof(GoldContainerController)}.{nameof(ProcessClick)}(): Gold is less then 1");

      if (Game.HasActiveDialog) return;

      if (CheckRangeToPlayer && IsPlayerTooFar())
      {
        _textMaker.ObjectMessage(ScenarioExtensions.LocalizeOrWarnAndUseTerm("SceneMessag/TooFar"), Color.red, transform.position);
        return;
      }

      // The base click runs only after the dialog and range checks pass. The gold is then
      // credited, and the pile unregisters before it is destroyed so the watcher no longer saves
      // it.
      base.ProcessClick();

      Player.Get.Inventory.AddGold(LootContainer.Gold);

      _goldWatcherService.Unregister(this);
      UnityEngine.Object.Destroy(gameObject);
    }

    private void SetImageFxAndOutline(int activeIndex)
    {
      CacheFxAndOutlinesIfNeeded();
      
      ImageFx = _allFxs[activeIndex];
      MaterialOutline = _materialsOutline[activeIndex];
      ImageHighLighter = new ImageHighLighter(ImageFx.Image);

      for (int i = 0; i < _allFxs.Length; i++)
      {
        _allFxs[i].gameObject.SetActive(i == activeIndex);
      }
    }

    public void Drop(Vector2 from, int amount, bool autoLayer = true, bool beforeHero = false)
    {
      transform.SetUnityZAndScale();
      transform.Scale(2);

      PositionOnGround(from, autoLayer, beforeHero);

      Set(new LootContainer(amount));
      ImageFx.Play();

      if (DropSound != null)
        DropSound.Play();
    }
  }
}
