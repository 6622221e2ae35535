/*
 * Defines the serializable base for every inventory item: localized text with per-instance
 * overrides, pricing, rarity, stats, effects, ascension state and stack quantity. Copies are made
 * with Clone, and a null graphics reference is filled lazily from the original prototype, found by
 * PrototypeId through PullFromPrototype; subclasses use the same path for their own asset
 * references. Quantity changes raise Changed, and a quantity of zero or less flags the item
 * Invalid. Subclasses supply ItemType and override PerformAction, RefreshLevel and TooltipModel,
 * while the type predicates group ItemType values for the rest of the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay.EntityCore.Entities;
using Assets.CodeBase.Gameplay.Items;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.View.Core.Tooltip;
using CodeBase.Gameplay.Mechanics.Items;
using Entitas;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.GridItemContainers;
using Gameplay.Mechanics.Items;
using I2.Loc;
using Mechanics;
using Sound;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Mechanics.Items
{
  [Serializable]
  public abstract class Item : ICooldownable, ISerializationCallbackReceiver
  {
    /// <summary>
    /// Raised by the Quantity setter only when the value actually changes; Clone clears it, so a
    /// copy starts with no subscribers.
    /// </summary>
    public event Action Changed;
    
    public LocalizedString NameLocalized;
    /// <summary>
    /// When non-empty, Name returns this instead of the localized text; the Name setter writes only
    /// here and never to NameLocalized.
    /// </summary>
    [SerializeField] private string _overrideName;

    public LocalizedString DescriptionLocalized;
    [SerializeField, TextArea] private string _overrideDescription;
    
    public LocalizedString ShortDescriptionLocalized;
    [SerializeField, TextArea] private string _overrideShortDescription;

    /// <summary>
    /// Identifies this particular instance; Clone gives every copy a new Guid, while PrototypeId
    /// keeps pointing at the shared template.
    /// </summary>
    [HideInInspector] public Guid InstanceId;
    [HideInInspector] public int Price;
    
    [Range(1, 99)] public int ItemLevel = 1;
    public int BasePrice;
    public bool FixedPrice;

    public ArmorSetType ArmorSetType;
    public StatsMain ExtraBonusStat;

    public bool FixedRarity;
    public ItemRarity ItemRarity;

    public ContainerPlacement ContainerPlacement;

    public List<EffectDescription> MandatoryEffects;
    public bool FixedEffects;
    public List<EffectDescription> Effects;

    public Ascension Ascension;

    [Range(1, 99)] public int RequiredLevel = 1;
    public bool FixedStats;

    public Dictionary<StatsMain, float> Stats;
    public List<IStatsScaling> DamageScaling = new List<IStatsScaling>();
    
    [HideInInspector] public bool Buyback;

    [SerializeField] private ItemGraphics _graphics;
    /// <summary>
    /// Zero means no prototype, and PullFromPrototype then hands null to its callback.
    /// </summary>
    [SerializeField, HideInInspector] private int _prototypeId;

    [SerializeField] private float _cooldown;

    public StatsMain[] MandatoryStats = Array.Empty<StatsMain>();
    public EffectTypeId[] MandatoryEffectTypes = Array.Empty<EffectTypeId>();

    public bool QuestItem;
    public bool OneHpLife;
    public bool PhoenixSoul;
    /// <summary>
    /// Read and written through Quantity, which raises Changed and flags the item Invalid at zero
    /// or below.
    /// </summary>
    [SerializeField, Range(1, 99)] private int _quantity = 1;

    /// <summary>
    /// Applied to the graphics' InventoryImage only when the Graphics getter refills a null
    /// graphics reference.
    /// </summary>
    [SerializeField] private string _inventoryImageOverridePath;

    public int PrototypeId
    {
      get => _prototypeId;
      set => _prototypeId = value;
    }
    public string Name
    {
      get => string.IsNullOrEmpty(_overrideName) ? (string)NameLocalized : _overrideName;
      set => _overrideName = value;
    }
    public string Description
    {
      get => string.IsNullOrEmpty(_overrideDescription) ? (string)DescriptionLocalized : _overrideDescription;
      set => _overrideDescription = value;
    }
    public string ShortDescription
    {
      get => ShortDescriptionLocalized;
      set => _overrideShortDescription = value;
    }

    /// <summary>
    /// Cooldowns are keyed by prototype, so every instance cloned from the same prototype reports
    /// the same type id.
    /// </summary>
    int ICooldownable.TypeId => PrototypeId;

    public float Cooldown
    {
      get => _cooldown;
      set => _cooldown = value;
    }

    public int BasePriceEditorLabel
    {
      get => BasePrice;
      set => BasePrice = value;
    }
    
    public ItemGraphics Graphics
    {
      get
      {
        // A null _graphics, as left by OnBeforeSerialize during play, is refilled from the
        // prototype; prototypes and items with PrototypeId 0 get null.
        if (_graphics == null)
        {
          PullFromPrototype(item => _graphics = item?._graphics);
          // The override image is loaded only on this refill path, so an item whose graphics are
          // never null keeps its current inventory image.
          if (!_inventoryImageOverridePath.IsNullOrEmpty())
          {
            _graphics.InventoryImage = Resources.Load<Sprite>(_inventoryImageOverridePath);
          }
        }
        return _graphics;
      }
      set => _graphics = value;
    }

    public abstract ItemType ItemType { get; }
    public bool IsArmor() => 
      ItemType == ItemType.Body || 
      ItemType == ItemType.Boots || 
      ItemType == ItemType.Gloves || 
      ItemType == ItemType.Helmet || 
      ItemType == ItemType.Cape;
    /// <summary>
    /// Unlike IsArmor, this excludes Cape and includes Weapon and Offhand; its result is passed to
    /// AddArmorSetType in the tooltip.
    /// </summary>
    public bool HasBuildType() =>
      ItemType == ItemType.Body || 
      ItemType == ItemType.Boots || 
      ItemType == ItemType.Gloves || 
      ItemType == ItemType.Helmet || 
      ItemType == ItemType.Weapon || 
      ItemType == ItemType.Offhand;
    public bool IsWeapon() => ItemType == ItemType.Weapon;
    public bool IsShield() => ItemType == ItemType.Offhand;
    public bool IsRing() => ItemType == ItemType.Ring;
    /// <summary>
    /// Gold-consuming items count as consumables whatever their ItemType.
    /// </summary>
    public bool IsConsumable() => ItemType == ItemType.Potion || ItemType == ItemType.TargetingItem || this is GoldConsumingItem;
    public bool IsStackableMisc() => ItemType == ItemType.StackableMisc || ItemType == ItemType.Gem || ItemType == ItemType.Reagent;
    public bool IsWeaponOrShield() => ItemType == ItemType.Weapon || ItemType == ItemType.Offhand;
    public bool IsRingOrArmor() => IsRing() || IsArmor();

    [HideInInspector] public bool Invalid { get; set; }

    public int Quantity
    {
      get => _quantity;
      set
      {
        // Assigning the current value is a no-op, so Changed fires only on real changes.
        if (_quantity == value) {  return;}
        
        _quantity = value;
        // Example: setting a stack of 1 to 0 marks it Invalid and then still raises Changed.
        if (_quantity <= 0)
        {
          MarkInvalid();
        }
        
        OnChanged();
      }
    }

    public bool IsPrototype { get; set; }

    public Item()
    {
      // Every StatsMain value starts at 0, so lookups such as Weapon.MinDmg find a key on a
      // freshly constructed item.
      Stats = Enum.GetValues(typeof(StatsMain)).Cast<StatsMain>().ToDictionary(x => x, _ => 0f);
      Ascension = new Ascension();
      ContainerPlacement = new ContainerPlacement(1, 1);
      // Goes through the property setter, giving each new item its own empty graphics object.
      Graphics = new ItemGraphics();
    }

    public void ShowInfo() => Assets.CodeBase.Common.Game.Tooltips.Show(this);
    public void HideInfo() => Assets.CodeBase.Common.Game.Tooltips.Hide();

    public virtual Item PerformAction() => this;
    public virtual void RefreshLevel() {}
    
    public void MarkInvalid() => Invalid = true;
    
    public Item Clone()
    {
      // MemberwiseClone copies fields shallowly, so reference fields stay shared until they are
      // replaced below.
      var clone = (Item)MemberwiseClone();
      clone.InstanceId = Guid.NewGuid();
      // Drops the original's subscribers, so changes to the copy don't notify listeners of the
      // original.
      clone.Changed = null;
      
      // Stats, DamageScaling and Effects are copied into new containers, each paired with a null
      // check on the source; the elements inside are still shared.
      clone.Do(x => x.Stats = new Dictionary<StatsMain, float>(Stats), Stats != null);
      clone.Do(x => x.DamageScaling = new List<IStatsScaling>(DamageScaling), DamageScaling != null);
      clone.Do(x => x.Effects = new List<EffectDescription>(Effects), Effects != null);
      
      // Ascension.Clone receives the new clone rather than this item.
      clone.Do(x => x.Ascension = Ascension.Clone(clone), Ascension != null);

      // A new placement means grid size changes on the copy don't affect the original.
      clone.ContainerPlacement = new ContainerPlacement(ContainerPlacement.Width, ContainerPlacement.Height);

      // A copy taken from an emptied, invalid item starts out valid.
      clone.Invalid = false;
      
      return clone;
    }

    private void OnChanged() => Changed?.Invoke();
    
    public override string ToString()
    {
      return $"{Name} {ItemRarity} {ItemType} Level: {Ascension.Level}";
    }

    protected void PullFromPrototype(Action<Item> applyFunc)
    {
      // A prototype never pulls from itself, and PrototypeId 0 means there is nothing to pull; in
      // both cases the callback receives null.
      if (IsPrototype || PrototypeId == 0)
      {
        applyFunc(null);
        return;
      }
      
      applyFunc(Repo.Items.GetOriginalPrototype(PrototypeId));
    }

    public virtual void OnBeforeSerialize()
    {
      // During play the graphics reference is dropped before serializing, and the Graphics getter
      // reloads it from the prototype on its next access.
      if (Application.isPlaying)
      {
        Graphics = null;
        return;
      }
      // In the editor, this ensures a non-null DamageScaling list is written.
      DamageScaling ??= new List<IStatsScaling>();
    }

    public virtual void OnAfterDeserialize() { }

    public float DamageScalingModifier()
    {
      if (DamageScaling.IsNullOrEmpty()) 
        return 0;
      
      // Each scaling entry is evaluated against the player's current stats data, and the results
      // are summed.
      return DamageScaling.Sum(s => s.Calculate(Player.Get.GameData.StatsData));
    }

    public virtual TooltipModel TooltipModel(bool isEquipped, GearSlotTypeId? gearSlotTypeId, bool isComparable)
    {
        var model = new TooltipModel
        {
          Name = Name,
          ShortDescription = ShortDescription,
          Rarity = ItemRarity,
          Equipped = isEquipped,
          GearSlotTypeId = gearSlotTypeId,
          ItemType = ItemType,
          IsComparable = isComparable,
          AscensionBroken = Ascension?.Broken ?? false,
          GoldItem = Ascension?.Golden ?? false
        };

        model
          .AddStats(Stats, MandatoryStats)
          .AddMandatoryStats(Stats, MandatoryStats)
          .AddUniqueStats(this)
          .AddMandatoryEffects(MandatoryEffects)
          .AddEffects(Effects)
          .AddArmorSetType(ArmorSetType, HasBuildType())
          .AddStatsScaling(DamageScaling, IsWeapon())
          .AddSellPrice(Price)
          .With(x => x.AddAscensionLevel(Ascension.Level), Ascension != null)
          .With(x => x.AddDurability(Ascension.Durability, Ascension.MaxDurability, Ascension.Durable), Ascension != null);

      return model;
    }

    public void SetInventoryImageOverridePath(string path)
    {
      _inventoryImageOverridePath = path;
    }
  }
}
