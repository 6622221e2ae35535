/*
 * Provides debug commands marked with ConsoleFunction that change the running game. They grant
 * items, gold, stats, knowledge, choices, quests and wiki entries; toggle god mode, the hero hit
 * box, the HUD and an FPS readout; kill or stun the active enemy pack; and force a save. Zenject
 * supplies the services through Construct, and most commands use those fields, while others reach
 * player state directly through Player.Get. Enum names passed as strings are parsed
 * case-insensitively with Enum.Parse, which throws on an unknown name instead of logging it.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay.Cooldowns;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using Assets.CodeBase.View.Controllers.Enemies.Prefabs;
using Assets.Tools.DebuggingAssets.CodeBase;
using CodeBase.Data.Knowledge;
using CodeBase.Gameplay.Mechanics;
using CodeBase.Gameplay.Mechanics.GoldenPouring;
using CodeBase.Gameplay.Quests;
using CodeBase.Gameplay.Wiki;
using Data.Services;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Items;
using Gameplay.Managers.Loot;
using Mechanics;
using System;
using System.Linq;
using UnityEngine;
using View.Controllers.Items;
using View.Controllers.Locations;
using View.SceneText;
using Zenject;
using Object = UnityEngine.Object;
using Effects = Assets.CodeBase.StaticData.Repositories.Effects;

namespace Assets.CodeBase.Gameplay.Managers {
  public class InGameConsoleManager : MonoBehaviour {
    private ICooldownArbiter _cooldowns;
    private Inventory _inventory;
    private ISaveGameService _saveGameService;
    private SceneTextMaker _textMaker;
    private IItemStatsGenerator _itemStatsGenerator;
    private HudContainer _hud;
    private global::CodeBase.View.Controllers.Hero.HeroController _hero;
    private LevelUpService _levelUpService;
    private IWikiService _wikiService;
    private IQuestService _questService;
    private ItemPouringGoldService _itemPouringGoldService;
    /// <summary>
    /// Set from Game.EnemyPack when the component is created, then replaced by the injected
    /// instance in Construct.
    /// </summary>
    private EnemyPackController _enemyPack = Game.EnemyPack;
    /// <summary>
    /// Holds the counter added by the fps command; it is null or destroyed while the readout is
    /// off.
    /// </summary>
    private FPSCounter FPSCounter;

    /// <summary>
    /// Zenject injection entry point; it only stores the services that the commands below rely on.
    /// </summary>
    [Inject]
    private void Construct(
      Inventory inventory, 
      ICooldownArbiter cooldowns,
      EnemyPackController enemyPack,
      global::CodeBase.View.Controllers.Hero.HeroController hero, 
      ISaveGameService saveGameService,
      SceneTextMaker textMaker,
      HudContainer hud,
      IItemStatsGenerator itemStatsGenerator,
      LevelUpService levelUpService,
      IQuestService questService,
      IWikiService wikiService,
      ItemPouringGoldService itemPouringGoldService
    ) {
      _hero = hero;
      _hud = hud;
      _textMaker = textMaker;
      _inventory = inventory;
      _cooldowns = cooldowns;
      _enemyPack = enemyPack;
      _saveGameService = saveGameService;
      _itemStatsGenerator = itemStatsGenerator;
      _levelUpService = levelUpService;
      _wikiService = wikiService;
      _questService = questService;
      _itemPouringGoldService = itemPouringGoldService;
    }

    private void Update() {
      
    }

    [ConsoleFunction]
    public void fps() {
      // Unity's bool conversion treats a destroyed component as false, so a second call removes
      // the counter and a third adds a new one to the main camera.
      if (FPSCounter) {
        Destroy(FPSCounter);
        return;
      }

      FPSCounter = Camera.main.AddComponent<FPSCounter>();
    }

    [ConsoleFunction]
    public void addItem(string key) {
      // An unknown key throws inside ResolveItemKey, so the null check below only catches a
      // generator that returns no item.
      ItemPrototypeId i = ResolveItemKey(key);
      Mechanics.Items.Item item = _itemStatsGenerator.GenerateByPrototypeId(i);

      if (item == null) {
        Debug.Log($"{key} not found");
        return;
      }

      _inventory.AddItemWithResidueDrop(item);
    }

    [ConsoleFunction]
    public void addItems(string key,int count) {
      ItemPrototypeId i = ResolveItemKey(key);

      // Each iteration generates its own item, so count 3 adds three separately rolled items; a
      // count of zero or less adds nothing.
      for (int index = 0; index < count; index++) {
        _inventory.AddItemWithResidueDrop(_itemStatsGenerator.GenerateByPrototypeId(i));
      }
    }

    [ConsoleFunction]
    public void addGold(int amount) {
      Player.Get.Inventory.AddGold(amount);
    }

    [ConsoleFunction]
    public void removeDarkness() {
      // Hides the Darkness object of every Gate found in the loaded scenes.
      FindObjectsOfType<Gate>().ForEach(x => x.Darkness.SetActive(false));
    }

    [ConsoleFunction]
    public void hitboxToggle() {
      _hero.HitDetector.HitBoxCollider.enabled = !_hero.HitDetector.HitBoxCollider.enabled;
    }

    [ConsoleFunction]
    public void godToggle() {
      // The current IsInvulnerable value decides which way the toggle goes, so repeated calls
      // alternate.
      if (Player.Get.State.IsInvulnerable) {
        Player.Get.State.RemoveInvulnerable();
      } else {
        Player.Get.State.AddInvulnerable();
      }
    }

    [ConsoleFunction]
    public void uiToggle() {
      void SetAlpha(float alpha) => _hud.HudCanvasGroup.alpha = alpha;
      // Alpha is compared to exactly 1, so any other value, such as a partial fade, is set to 1;
      // UIHidden is true only when the HUD ends at 0.
      SetAlpha(_hud.HudCanvasGroup.alpha == 1 ? 0 : 1);
      Game.UIHidden = _hud.HudCanvasGroup.alpha == 0;
    }

    [ConsoleFunction]
    public void lvlup(int lvls) {
      // Splits the levels across three stats, and strength also takes the remainder. For example,
      // lvls 7 gives third 2 and rest 1, so strength +3, agility +2 and vitality +2, while lvl's 1
      // gives strength +1 only.
      int third = lvls / 3;
      int rest = lvls % 3;

      addstr(third + rest);
      addag(third);
      addvit(third);
    }

    [ConsoleFunction]
    public void lvl() {
      lvlup(1);
    }

    [ConsoleFunction]
    public void refresh() {
      _cooldowns.Reset();
    }

    [ConsoleFunction]
    public void kill() {
      // Acts only when the pack component is active and has a non-empty active pack; otherwise the
      // call does nothing.
      if (_enemyPack.isActiveAndEnabled && !_enemyPack.ActivePack.IsNullOrEmpty()) {
        _enemyPack.KillActivePack();
      }
    }
    
    [ConsoleFunction]
    public void stun() {
      // Uses the same guard as kill before stunning the active pack.
      if (_enemyPack.isActiveAndEnabled && !_enemyPack.ActivePack.IsNullOrEmpty()) {
        _enemyPack.StunActivePack();
      }
    }
    
    [ConsoleFunction]
    public void stunHero() {
      // Builds a stun with EffectValue 5 and passes the hero's Affectable for both affectable
      // arguments of AsEffect.
      Effects.Simple
        .Stun()
        .With(x => x.EffectValue = 5f)
        .AsEffect(_hero.Affectable, _hero.Affectable, true);
    }

    [ConsoleFunction]
    public void unstunHero() {
      // Only clears the hero's disabled animation; it does not touch the stun effect.
      _hero.SetDisabledAnimation(false);
    }

    [ConsoleFunction]
    public void addChoice(int regionIndex, int choice) {
      // An unknown region index returns null and is logged. A choice already in the region's list
      // is also logged and not added twice.
      var regionChoices = Player.Get.Knowledge.Choices.ByRegionIndex(regionIndex);
      if (regionChoices == null) {
        Debug.LogWarning($"No region with index\"{regionIndex}\".");
        return;
      }

      var choiceTransform = (Choice) choice;
      if (regionChoices.Contains(choiceTransform)) {
        Debug.LogWarning($"\"{choice}\" already added.");
        return;
      }

      regionChoices.Add(choiceTransform);
    }

    [ConsoleFunction]
    public void addKnowledgeValue(string regionName, string knowledgeName, int value) {
      // Reflection lookup that matches public fields on Dialogs, then on the region object. Only
      // the field name is lower-cased, so regionName and knowledgeName must be passed in lower
      // case to match.
      var regionField = Player.Get.Knowledge.Dialogs.GetType().GetFields()
        .FirstOrDefault(x => x.Name.ToLower() == regionName);
      if (regionField == null) {
        Debug.LogWarning($"No region with name \"{regionName}\".");
        return;
      }

      object region = regionField.GetValue(Player.Get.Knowledge.Dialogs);
      var knowledgeField = region.GetType().GetFields()
        .FirstOrDefault(x => x.Name.ToLower() == knowledgeName);
      if (knowledgeField == null) {
        Debug.LogWarning($"No knowledge with name \"{knowledgeName}\".");
        return;
      }

      // Stores a bool, so value 1 gives true and every other number gives false.
      knowledgeField.SetValue(region, value == 1);
    }

    [ConsoleFunction]
    public void addKnowledge(string regionName, string knowledgeName) {
      addKnowledgeValue(regionName, knowledgeName, 1);
    }

    [ConsoleFunction]
    public void addKnowledgeMidgetCaves(string knowledgeName) {
      // Passes the lower-case region name that the reflection lookup in addKnowledgeValue needs.
      addKnowledgeValue("midgetcaves", knowledgeName, 1);
    }

    [ConsoleFunction]
    public void addKnowledgeCircus(string knowledgeName) {
      // Passes the lower-case region name that the reflection lookup in addKnowledgeValue needs.
      addKnowledgeValue("circus", knowledgeName, 1);
    }

    [ConsoleFunction]
    public void addWiki(int wiki) {
      // The integer is cast straight to WikiId.
      _wikiService.AddEntry((WikiId) wiki);
    }

    [ConsoleFunction]
    public void addWikiAll() {
      // Adds an entry for every declared WikiId value.
      foreach (WikiId wikiId in (WikiId[]) Enum.GetValues(typeof(WikiId))) {
        // Unknown is skipped because it is not an entry.
        if (wikiId == WikiId.Unknown) {
          continue;
        }
        _wikiService.AddEntry(wikiId);
      }
    }

    [ConsoleFunction]
    public void setQuest(string quest, string questStep) {
      // Both names are parsed before the quest service is called, so an unknown name throws and
      // leaves quest state unchanged.
      var questTransform = (QuestId) Enum.Parse(typeof(QuestId), quest, true);
      var questStepTransform = (QuestStepId) Enum.Parse(typeof(QuestStepId), questStep, true);
      _questService.SetActiveQuestStep(questTransform, questStepTransform);
    }

    [ConsoleFunction]
    public void save() {
      // The confirmation message appears only once the save promise completes through Done.
      _saveGameService.SaveAtCurrentPosition().Done(() => {
        _textMaker.PlayerMessage("SceneMessag/Saved".LocalizeOrWarnAndUseTerm(), Colors.LightGreen);
      });
    }

    private ItemPrototypeId ResolveItemKey(string key) => (ItemPrototypeId) Enum.Parse(typeof(ItemPrototypeId), key, true);

    [ConsoleFunction]
    public void addstr(int count) {
      // Each stat command chains Reset, ChangeStatWithNoGold and Apply on the level-up service in
      // that order.
      _levelUpService.Reset().ChangeStatWithNoGold(StatsMain.Strength, count).Apply();
    }
    
    [ConsoleFunction]
    public void addag(int count) {
      _levelUpService.Reset().ChangeStatWithNoGold(StatsMain.Agility, count).Apply();
    }
    
    [ConsoleFunction]
    public void addvit(int count) {
      _levelUpService.Reset().ChangeStatWithNoGold(StatsMain.Vitality, count).Apply();
    }
    
    [ConsoleFunction]
    public void addint(int count) {
      _levelUpService.Reset().ChangeStatWithNoGold(StatsMain.Intelligence, count).Apply();
    }

    [ConsoleFunction]
    public void golden(int slot) {
      // Takes the slot as an integer cast to GearSlotTypeId, while broke and upgrade parse a slot
      // name; an empty slot is logged as an error.
      GearSlotTypeId slotId = (GearSlotTypeId) slot;
      Mechanics.Items.Item item = Player.Get.GameData.GearData.SlotsByType[slotId].Item;

      if (item == null) {
        Debug.LogError($"No item in {slot} was found!");
        return;
      }
      
      _itemPouringGoldService.MakeGolden(item);
    }

    [ConsoleFunction]
    public void broke(string slot) {
      GearSlotTypeId slotId = (GearSlotTypeId) Enum.Parse(typeof(GearSlotTypeId), slot, true);
      Mechanics.Items.Item item = Player.Get.GameData.GearData.SlotsByType[slotId].Item;

      if (item == null) {
        Debug.LogError($"No item in {slot} was found!");
        return;
      }

      // Creates a new item entity carrying the equipped item's instance id, the item and its
      // ascension, flagged isBroken.
      CreateItemEntity.Empty()
        .AddId(item.InstanceId)
        .AddItem(item)
        .AddAscension(item.Ascension)
        .isBroken = true;
    }

    [ConsoleFunction]
    public void upgrade(string slot) {
      GearSlotTypeId slotId = (GearSlotTypeId) Enum.Parse(typeof(GearSlotTypeId), slot, true);
      Mechanics.Items.Item item = Player.Get.GameData.GearData.SlotsByType[slotId].Item;

      if (item == null) {
        Debug.LogError($"No item in {slot} was found!");
        return;
      }

      // Same as broke, but the new entity is flagged isLeveledUp.
      CreateItemEntity.Empty()
        .AddId(item.InstanceId)
        .AddItem(item)
        .AddAscension(item.Ascension)
        .isLeveledUp = true;
    }

    [ConsoleFunction]
    public void addstat(int stat, float value) {
      StatsMain mainStat = (StatsMain) stat;
      // Adds value to the Base of the main stat chosen by integer cast; a negative value lowers
      // it.
      _hero.Affectable.MainStats[mainStat].Base += value;
    }
  }
}
