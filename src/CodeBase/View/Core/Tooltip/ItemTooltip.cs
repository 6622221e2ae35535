/*
 * Renders one item's tooltip from a TooltipModel. SetModel stores the model, rebuilds the rarity
 * colour lookup from the Colors asset, destroys the spell effect views made for the previous
 * model, then calls Refresh. Refresh rewrites every section from the stored model, showing a text
 * line only when its value has non-whitespace text, and tints the frame, lines, icons and effect
 * views with the colour set for the item's rarity. Spell effects are instantiated from the
 * EffectDescription prefab under SpellsView and paired by position with localized effect names.
 * SetModel must run before Refresh, since every step reads _model.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.View.Core;
using Assets.CodeBase.View.Controllers.Gear;
using CodeBase.Gameplay.Mechanics.Skills.Metadata;
using CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.Skills;
using Sirenix.Utilities;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace CodeBase.View.Core.Tooltip
{
  public class ItemTooltip: MonoBehaviour
  {
    /// <summary>
    /// Effect views created by RefreshSkill, kept here so ResetEffects can destroy them when the
    /// next model is set.
    /// </summary>
    private readonly List<EffectDescriptionView> _effects = new List<EffectDescriptionView>();
    /// <summary>
    /// Lookup from rarity to its colour set, rebuilt by CacheColors from Colors on every SetModel.
    /// </summary>
    private readonly GabbyDictionary<Mechanics.ItemRarity, ColorsByRarity> _colorsByRarity = new();

    public TooltipColors Colors;
    public TooltipArmorSet ArmorSets;
    public Sprite BrokenRarityFrame;
    public Sprite NormalRarityFrame;

    public TextMeshProUGUI RarityText;
    public Image HighlightMid;
    public Image HighlightHigh;

    public Image Frame;
    public Image RarityFrame;
    public Image HelpIcon;
    public Image LoreIcon;
    public Image EquippedIcon;
    public Image Background;

    public GameObject ArmorSet;
    public TextMeshProUGUI ArmorSetText;
    public Image ArmorSetIcons;

    public List<Image> Lines;
    public Image BottomBackground;
    public Image Glow;

    public RectTransform rectTransform;

    public TextMeshProUGUI ItemName;
    public TextMeshProUGUI LevelRequirementsText;
    public TextMeshProUGUI DamageText;
    public TextMeshProUGUI AttackDelayText;
    public TextMeshProUGUI ArmorText;
    public TextMeshProUGUI StaminaCostText;
    public TextMeshProUGUI DamageStatScalingText;

    public TextMeshProUGUI MandatoryEffectsText;
    public TextMeshProUGUI MandatoryStatsText;
    public GameObject DemarcationLine;
    public GameObject SpellsView;
    public EffectDescriptionView EffectDescription;

    public TextMeshProUGUI ShortDescriptionText;
    public TextMeshProUGUI StatsText;
    public TextMeshProUGUI EffectsText;
    public TextMeshProUGUI UniqueStatsText;
    public TextMeshProUGUI GoldCostText;
    public TextMeshProUGUI SellPriceText;
    public GameObject SellPrice;

    public AscensionTooltipView AscensionView;
    public GameObject Help;
    public GameObject Lore;
    private TooltipModel _model;

    private IRingSlotsViewService _ringSlotsViewService;

    /// <summary>
    /// Zenject injection. The ring slot service is used only to read the hotkey label of the
    /// equipped item's quick cell.
    /// </summary>
    [Inject]
    public void Construct(IRingSlotsViewService ringSlotsViewService)
    {
      _ringSlotsViewService = ringSlotsViewService;
    }

    public void SetModel(TooltipModel tooltipModel)
    {
      _model = tooltipModel;
      // Colours are cached before Refresh because RefreshColors, RefreshDurability and Configure
      // read them. Old effect views are destroyed before RefreshSkill adds new ones.
      CacheColors();
      ResetEffects();
      Refresh();
    }

    public void Refresh()
    {
      // The name is assigned first so that the Broken suffix added later by RefreshDurability is
      // not stacked on repeated refreshes. A null name shows "???".
      ItemName.text = _model.Name ?? "???";
      RefreshColors();
      RefreshEquipped();
      RefreshRarityName();
      RefreshStatScaling();
      RefreshSellPrice();
      RefreshSkill();
      RefreshArmorSetType();
      RefreshDurability();
      RefreshHelp();
      RefreshLore();

      // forceHide is true once the player's level reaches LevelRequiredInt, so the requirement
      // line appears only while the player is below it.
      ShowLineIfNotNull(LevelRequirementsText, _model.LevelRequired, Assets.CodeBase.Gameplay.Player.Get.Level >= _model.LevelRequiredInt);
      ShowLineIfNotNull(DamageText, _model.Damage);
      ShowLineIfNotNull(AttackDelayText, _model.AttackDelay);
      ShowLineIfNotNull(ArmorText, _model.Armor);
      ShowLineIfNotNull(StaminaCostText, _model.StaminaCost);

      // The divider appears when any of the five sections below it has text; the short description
      // does not count (see NeedLine).
      DemarcationLine.SetActive(NeedLine());
      ShowLineIfNotNull(ShortDescriptionText, _model.ShortDescription);
      ShowLineIfNotNull(MandatoryEffectsText, _model.MandatoryEffects);
      ShowLineIfNotNull(MandatoryStatsText, _model.MandatoryStats);
      ShowLineIfNotNull(StatsText, _model.Stats);
      ShowLineIfNotNull(EffectsText, _model.Effects);
      ShowLineIfNotNull(UniqueStatsText, _model.UniqueStats);
      ShowLineIfNotNull(GoldCostText, _model.GoldCost);

      RefreshAscensionBlock();
    }

    private void RefreshLore()
    {
      Lore.SetActive(_model.IsComparable);
    }

    private void RefreshHelp()
    {
      // Help is shown only for comparable rings, while Lore is shown for any comparable item.
      Help.SetActive(_model.ItemType == Mechanics.ItemType.Ring &&
                     _model.IsComparable);
    }

    private void RefreshDurability()
    {
      // A broken item swaps in the broken frame sprite, appends the localized "Broken" word to the
      // name and turns the glow red while keeping the rarity glow's alpha.
      ColorsByRarity colors = ColorsByRarity();
      if (_model.AscensionBroken)
      {
        RarityFrame.sprite = BrokenRarityFrame;
        ItemName.text += $" {TooltipExtensions.TextLocalize("Broken")}";
        ItemName.color = Color.red;
        Glow.color = new Color(1, 0, 0, colors.Glow.a);
      }
      else
      {
        RarityFrame.sprite = NormalRarityFrame;
        ItemName.color = Color.white;
        Glow.color = colors.Glow;
      }
    }


    private bool NeedLine()
    {
      return !string.IsNullOrWhiteSpace(_model.MandatoryEffects) ||
             !string.IsNullOrWhiteSpace(_model.Stats) ||
             !string.IsNullOrWhiteSpace(_model.Effects) ||
             !string.IsNullOrWhiteSpace(_model.UniqueStats) ||
             !string.IsNullOrWhiteSpace(_model.GoldCost);
    }


    private void RefreshSellPrice()
    {
      if (_model.SellPrice.IsNullOrWhitespace())
      {
        SellPrice.SetActive(false);
        return;
      }

      SellPrice.SetActive(true);
      SellPriceText.text = _model.SellPrice;
    }

    private void ResetEffects()
    {
      // DestroyImmediate removes the views at once rather than at the end of the frame, before the
      // next set is instantiated in the same call.
      foreach (EffectDescriptionView effect in _effects)
        DestroyImmediate(effect.gameObject);
      _effects.Clear();
    }

    private void RefreshSkill()
    {
      ActiveSpell activeSkill = _model.Spell;
      VibranceSpell vibranceSkill = _model.VibranceSpell;
      if (activeSkill == null && vibranceSkill == null)
      {
        SpellsView.SetActive(false);
        return;
      }

      SpellsView.SetActive(true);
      // The hotkey label stays empty unless the item is equipped and has a gear slot id. Only
      // SetForSlot, the equipped path, uses it.
      var key = "";
      if (_model.Equipped && _model.GearSlotTypeId.HasValue)
        key = _ringSlotsViewService.QuickCellByTypeId(_model.GearSlotTypeId.Value).HotKeyText.text;

      // Names are assigned by position. A spell's first effect takes index 0 ("Enchant", or
      // "Target" for a TargetingSpell) and its second takes index 1 ("Vibrance"). Both spells
      // share this one array.
      string[] effectNames =
      {
        TooltipExtensions.TextLocalize("Enchant"),
        TooltipExtensions.TextLocalize("Vibrance")
      };

      if (activeSkill != null)
      {
        if (activeSkill is TargetingSpell)
          effectNames[0] = TooltipExtensions.TextLocalize("Target");

        List<EffectMetadata> metadata = activeSkill.SchemeFor(activeSkill.Level).Metadata.EffectsMetadata;
        InstantiateEffectDescriptions(SpellsMeta(metadata, effectNames), key);
      }

      if (vibranceSkill != null)
      {
        List<EffectMetadata> metadata = vibranceSkill.SchemeFor(vibranceSkill.Level).Metadata.EffectsMetadata;
        InstantiateEffectDescriptions(SpellsMeta(metadata, effectNames), key);
      }
    }

    /// <summary>
    /// Zip stops at the shorter sequence, so a spell gets at most two effect views: three metadata
    /// entries yield two pairs, and one entry yields a single pair that uses the index-0 name.
    /// </summary>
    private static List<(EffectMetadata metadata, string name)> SpellsMeta(IEnumerable<EffectMetadata> effectsMetadata, IEnumerable <string> effectNames)
    {
      return effectsMetadata.Zip(effectNames, (metadata, names) => (metadata, names)).ToList();
    }

    private void InstantiateEffectDescriptions(List<(EffectMetadata, string)> spellsMeta, string key)
    {
      foreach ((EffectMetadata metadata, string name) tuple in spellsMeta)
      {
        // Each view is parented under SpellsView and recorded in _effects so it can be destroyed
        // later.
        EffectDescriptionView effectView = Instantiate(EffectDescription, SpellsView.transform);
        if (_model.Equipped)
          effectView.SetForSlot(tuple.metadata, key);
        else
          effectView.SetForInventory(tuple.metadata);
        Configure(effectView, tuple.name);
        _effects.Add(effectView);
      }
    }

    private void Configure(EffectDescriptionView effectDescriptionView,
      string effectNameText)
    {
      ColorsByRarity colors = ColorsByRarity();
      // The background uses the frame colour passed through Alpha(0.33f), the same tint as the
      // divider lines. The effect text and name use the description colour.
      effectDescriptionView.Background.color =
        colors.Frame.Alpha(0.33f);
      effectDescriptionView.EffectText.color = colors.Description;
      effectDescriptionView.EffectName.color = colors.Description;
      effectDescriptionView.EffectName.text = effectNameText;
    }

    private ColorsByRarity ColorsByRarity()
    {
      // A rarity with no configured entry falls back to the Common entry, so Colors must include a
      // Common entry.
      if (!_colorsByRarity.ContainsKey(_model.Rarity))
        return _colorsByRarity[Mechanics.ItemRarity.Common];

      return _colorsByRarity[_model.Rarity];
    }

    private void RefreshAscensionBlock()
    {
      // The block is visible only when AscensionLevel is set. Gold items call OnGold instead of
      // showing durability.
      AscensionView.gameObject.SetActive(_model.AscensionLevel != null);

      if (_model.AscensionLevel != null)
      {
        AscensionView.SetAscension(_model.Ascension, _model.Rarity);

        if (_model.GoldItem)
          AscensionView.OnGold();
        else
          AscensionView.SetDurability(_model.CurrentDurability, _model.MaxDurability,
            _model.CantLooseDurability);
      }
    }

    /// <summary>
    /// forceHide takes priority over the text. Whitespace-only text hides the label, and a hidden
    /// label keeps its previous text because text is assigned only when shown.
    /// </summary>
    private void ShowLineIfNotNull(TextMeshProUGUI txt, string text, bool forceHide = false)
    {
      if (forceHide)
      {
        txt.gameObject.SetActive(false);
        return;
      }

      bool isTextNotEmpty = !string.IsNullOrWhiteSpace(text);
      txt.gameObject.SetActive(isTextNotEmpty);
      if (isTextNotEmpty)
        txt.text = text;
    }


    private void RefreshColors()
    {
      ColorsByRarity colors = ColorsByRarity();
      Background.color = colors.Background;
      Frame.color = colors.Frame;
      RarityFrame.color = colors.Frame;
      RarityText.color = colors.RarityText;
      HighlightMid.color = colors.HighlightMidTier;
      HighlightHigh.color = colors.HighlightHighTier;
      EquippedIcon.color = colors.Frame;
      HelpIcon.color = colors.Frame;
      LoreIcon.color = colors.Frame;
      BottomBackground.color = colors.Frame.Alpha(0.33f);

      foreach (Image line in Lines)
        line.color = colors.Frame.Alpha(0.33f);
    }


    private void RefreshRarityName()
    {
      Mechanics.ItemRarity itemRarity = _model.Rarity;
      // Only these six rarities have their own key; for example, Rare reads "ItemRarity/Rare". Any
      // other value shows the Common label.
      if (itemRarity is Mechanics.ItemRarity.Common or Mechanics.ItemRarity.Basic
        or Mechanics.ItemRarity.Legendary or Mechanics.ItemRarity.Magical
        or Mechanics.ItemRarity.Set or Mechanics.ItemRarity.Rare)
      {
        RarityText.text = TooltipExtensions.TextLocalize($"ItemRarity/{itemRarity}");
        return;
      }

      RarityText.text = TooltipExtensions.TextLocalize($"ItemRarity/{Mechanics.ItemRarity.Common}");
    }


    private void RefreshArmorSetType()
    {
      if (!_model.ArmorSetType.HasValue)
      {
        ArmorSet.gameObject.SetActive(false);
        return;
      }

      ArmorSet.gameObject.SetActive(true);
      ArmorSetText.text = TooltipExtensions.TextLocalize($"ArmorSetType/{_model.ArmorSetType}");
      // First throws when no ArmorSets entry matches, so every armor set type that an item can
      // carry needs an icon entry.
      ArmorSetIcons.sprite = ArmorSets.ArmorSets.First(x => x.ArmorSetType == _model.ArmorSetType).ArmorSetImage;
    }

    private void RefreshStatScaling()
    {
      if (_model.DamageScaling == null)
      {
        DamageStatScalingText.gameObject.SetActive(false);
        return;
      }

      DamageStatScalingText.gameObject.SetActive(true);
      // DamageScaling entries are joined with newlines, one per line.
      DamageStatScalingText.text = string.Join("\n",_model.DamageScaling);
    }

    private void RefreshEquipped()
    {
      EquippedIcon.gameObject.SetActive(_model.Equipped);
    }

    private void CacheColors()
    {
      // Cleared first so entries from an earlier model do not remain; the lookup is then refilled
      // from every entry in the asset.
      _colorsByRarity.Clear();

      foreach (ColorsByRarity color in Colors.ColorsByRarity)
        _colorsByRarity.Add(color.Rarity, color);
    }

  }
}
