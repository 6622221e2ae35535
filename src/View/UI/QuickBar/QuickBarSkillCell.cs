/*
 * Shows one ring's skill on the quick bar and runs it from clicks and hotkeys. A cell holds an
 * active spell, performed once per press, or a vibrance spell that runs while its hotkey is held;
 * both setters clear the cell first and then redraw it through a one, two or three slot formation
 * picked from the spell's metadata. All cells share one QuickBarController, whose
 * ActiveVibranceSpell marks the running vibrance spell, so starting one stops the others. An
 * Entitas entity with an overheat watcher points back at this cell and at the watched spell id,
 * and SetOverheat and Deactivate draw or hide the overheat tail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Data.Services;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Core.Selection;
using Assets.CodeBase.View.UI.QuickBar;
using Assets.Entitas;
using CodeBase.Gameplay.Mechanics.Skills.Metadata;
using CodeBase.View.Components.UI;
using Gameplay.Components;
using Sound;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;
using Selected = Assets.CodeBase.View.Core.Selection.Selected;

namespace View.UI.QuickBar
{
    public class QuickBarSkillCell : QuickBarCell, IOverheatWatcher, IPointerEnterHandler, IPointerExitHandler
    {
        private ActiveSpell _spell;
        private VibranceSpell _vibranceSpell;
        private QuickBarController _quickBar;
        /// <summary>
        /// Formation last chosen by ActivateAndSelectFormation; cell width and the cooldown image
        /// are read from it.
        /// </summary>
        private QuickSkillCellFormation _selectedFormation;

        public QuickSkillCellFormation OneSlotFormation;
        public QuickSkillCellFormation TwoSlotFormation;
        public QuickSkillCellFormation ThreeSlotFormation;
        
        public LerpImageSizeByClampedValue CooldownTail;
        public LerpImageSizeByClampedValue OverheatTail;

        public LerpImageColorByClampedValue OverheatTailColor;
        public LayoutElement LayoutElement;

        /// <summary>
        /// Entity whose OverheatWatcher component points at this cell; its WatchingSkillId names
        /// the vibrance spell whose overheat is drawn here.
        /// </summary>
        private GameEntity _overheatWatcherEntity;
        private RectTransform _rectTransform;

        private IRingSlotsViewService _ringSlotsViewService;

        public ActiveSpell Spell
        {
            get => _spell;
            set
            {
                // Both spells are cleared first, so assigning an active spell drops any vibrance
                // spell held before.
                ResetAll();
                _spell = value;
                Refresh();
            }
        }

        public VibranceSpell VibranceSpell
        {
            get => _vibranceSpell;
            set
            {
                ResetAll();
                // CleanUp may have destroyed the watcher entity, so it is recreated before a skill
                // id is written to it.
                InitWatcherEntityIfNeeded();

                _vibranceSpell = value;

                // The id is watched only when the spell entity is alive and has a SpellId;
                // otherwise the watcher stays without one, since ResetAll removed the old id.
                if (_vibranceSpell != null
                    && _vibranceSpell.SpellEntity.IsSafeEnabled()
                    && _vibranceSpell.SpellEntity.hasSpellId)
                {
                    _overheatWatcherEntity.ReplaceWatchingSkillId(_vibranceSpell.SpellEntity.SpellId);
                }

                Refresh();
            }
        }

        public GearSlotTypeId Id { get; set; }

        /// <summary>
        /// An active spell takes precedence over a vibrance spell for the cooldown overlay.
        /// </summary>
        protected override ICooldownable Cooldownable => Spell ?? (ICooldownable)VibranceSpell;
        private bool HasActiveSkill => Spell != null;
        private bool HasVibranceSpell => VibranceSpell != null;
        /// <summary>
        /// True when a vibrance spell from another cell is the one marked running.
        /// </summary>
        private bool OtherVibranceSpellIsActive => _quickBar.ActiveVibranceSpell != null
                                                   && _quickBar.ActiveVibranceSpell != VibranceSpell;
        
        [Inject]
        private void Construct(QuickBarController quickBar, IRingSlotsViewService ringSlotsViewService)
        {
            _quickBar = quickBar;
            _ringSlotsViewService = ringSlotsViewService;
        }

        private void Awake()
        {
            InitWatcherEntityIfNeeded();
        }

        protected override void OnStart()
        {
            base.OnStart();
            InitWatcherEntityIfNeeded();
            // _rectTransform stays null until here, so a RefreshCellWidth before Start only
            // changes the layout element.
            _rectTransform = GetComponent<RectTransform>();
            CooldownTail?.gameObject.SetActive(false);
            OverheatTail?.gameObject.SetActive(false);
        }

        protected override void Initialize()
        {
            base.Initialize();
            // A player death ends a running vibrance spell; CleanUp removes this handler again.
            Player.Died += DeactivateVibranceSpell;
        }

        protected override void CleanUp()
        {
            _overheatWatcherEntity.SafeDestroy();
            base.CleanUp();
            
            if(Player != null)
            {
                Player.Died -= DeactivateVibranceSpell;
            }
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // Clicks are ignored while an item is carried; a left click runs only the active
            // spell, never the vibrance one.
            if (Selected.Item != null || ActionsBlocked())
            {
                return;
            }
            
            switch (eventData.button)
            {
                case PointerEventData.InputButton.Left:
                    ActivateSkill(HasActiveSkill);
                    break;
            }
        }
        
        public void OnPointerEnter(PointerEventData eventData)
        {
            // The tooltip shows the item in the ring slot matching Id, not the spell, and only
            // when that slot holds something.
            GearSlot slot = _ringSlotsViewService.RingSlotByTypeId(Id);

            if (!slot.IsFree)
            {
                Tooltips.Show(slot.Item, true, _rectTransform);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Tooltips.Hide();
        }

        public void InitSkillCell(GearSlotTypeId gearSlotTypeId)
        {
            Id = gearSlotTypeId;
        }

        /// <summary>
        /// The value drives both the tail size and its color.
        /// </summary>
        public void SetOverheat(float value)
        {
            if (OverheatTail != null)
            {
                OverheatTail.gameObject.SetActive(true);
                OverheatTail.UpdateSize(value);
                OverheatTailColor?.UpdateColors(value);
            }
        }

        public void Deactivate()
        {
            if (OverheatTail != null)
            {
                OverheatTail.ResetSize();
                OverheatTail.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Holding counts as in effect only while the vibrance spell's entity is alive and flagged
        /// active.
        /// </summary>
        protected override bool IsHoldingInEffect()
        {
            if (_vibranceSpell == null)
            {
                return false;
            }
            
            if (!_vibranceSpell.SpellEntity.IsSafeEnabled())
            {
                return false;
            }
            
            return _vibranceSpell.SpellEntity.isActive;
        }

        protected override void OnHotKeyPressed()
        {
            if (ActionsBlocked())
            {
                return;
            }
            
            ActivateSkill(HasActiveSkill);
            // A press also starts a vibrance spell that is not yet running; if another cell's
            // vibrance spell is the marked one, this one starts with only its vibrance effect.
            ActivateVibranceSpell(CanActivateVibranceSpell(), OtherVibranceSpellIsActive);
        }
        
        protected override void OnHotKeyHolding()
        {
            if (ActionsBlocked())
            {
                return;
            }
            
            // While held, a vibrance spell starts in full only when no vibrance spell is marked
            // running, and one running with only its vibrance effect is restarted in full once the
            // mark is cleared.
            ActivateVibranceSpell(CanActivateVibranceSpell() && _quickBar.ActiveVibranceSpell == null);
            ReactivateVibranceSpell(ActiveWithOnlyVibranceEffect());
        }
        
        protected override void OnHotKeyHoldEnded()
        {
            DeactivateVibranceSpell();
        }

        /// <summary>
        /// Removing WatchingSkillId stops the watcher from following the old spell, and the
        /// overheat tail and cooldown overlay are reset with it.
        /// </summary>
        private void ResetAll()
        {
            _spell = null;
            _vibranceSpell = null;
            
            CDOverlay?.Reset();
            Deactivate();

            if (_overheatWatcherEntity.IsSafeEnabled() && _overheatWatcherEntity.hasWatchingSkillId)
            {
                _overheatWatcherEntity.RemoveWatchingSkillId();
            }
        }
        
        private void InitWatcherEntityIfNeeded()
        {
            if (_overheatWatcherEntity == null || !_overheatWatcherEntity.IsSafeEnabled())
            {
                _overheatWatcherEntity = CreateEntity.Empty().AddOverheatWatcher(this);
            }
        }

        private void Refresh()
        {
            RefreshHotKeyTextColor();

            // An empty cell falls back to the one slot formation with everything hidden;
            // SpellMetadata is then null, so the fill below is skipped.
            if (!HasActiveSkill && !HasVibranceSpell)
            {
                ActivateAndSelectFormation(QuickSlotPlacement.One);
                _selectedFormation.SetEmpty();
            }

            SpellMetadata metadata = SpellMetadata;

            if (metadata != null)
            {
                ActivateAndSelectFormation(metadata.QuickSlotPlacement);
                _selectedFormation.Fill(metadata);
            }

            RefreshCellWidth();
            RefreshCDController();
        }

        private SpellMetadata SpellMetadata
        {
            get
            {
                // The active spell wins over the vibrance spell; metadata comes from the scheme
                // for the spell's current level.
                if (!HasActiveSkill)
                {
                    return HasVibranceSpell ? _vibranceSpell.SchemeFor(_vibranceSpell.Level).Metadata : null;
                }

                return _spell.SchemeFor(_spell.Level).Metadata;
            }
        }

        private void RefreshCellWidth()
        {
            LayoutElement.preferredWidth = _selectedFormation.Width;
            
            if (_rectTransform != null)
            {
                // The rect is resized to the same width and the layout element's preferred height.
                _rectTransform.sizeDelta = new Vector2(LayoutElement.preferredWidth, LayoutElement.preferredHeight);
            }
        }

        private void RefreshCDController()
        {
            if (CDOverlay != null)
            {
                // The overlay is pointed at the selected formation's image, because switching
                // formation switches the image it has to fill.
                CDOverlay.SetImageToControl(_selectedFormation.SlotCDImage);
                CDOverlay.SetTailToControl(CooldownTail);
            }
        }

        private void RefreshHotKeyTextColor()
        {
            if (HotKeyText != null)
            {
                HotKeyText.color = HasActiveSkill || HasVibranceSpell ? TextColorFilled : TextColorEmpty;
            }
        }
        
        private void ActivateAndSelectFormation(QuickSlotPlacement placement)
        {
            // Each formation shows only when its PlacementType equals placement, e.g. Two shows
            // TwoSlotFormation and hides the others; an unknown placement hides all three until
            // the default case turns the one slot formation back on and selects it.
            OneSlotFormation.Formation.SetActive(placement == OneSlotFormation.PlacementType);
            TwoSlotFormation.Formation.SetActive(placement == TwoSlotFormation.PlacementType);
            ThreeSlotFormation.Formation.SetActive(placement == ThreeSlotFormation.PlacementType);

            switch (placement)
            {
                case QuickSlotPlacement.One:
                default:
                    OneSlotFormation.Formation.SetActive(true);
                    _selectedFormation = OneSlotFormation;
                    break;
                case QuickSlotPlacement.Two:
                    _selectedFormation = TwoSlotFormation;
                    break;
                case QuickSlotPlacement.Three:
                    _selectedFormation = ThreeSlotFormation;
                    break;
            }
        }

        private void ActivateSkill(bool when)
        {
            if (!when)
            {
                return;
            }

            // A cooldown state of zero or less means ready; otherwise only the refusal sound
            // plays.
            if (Cooldowns.GetCooldownState(Spell) <= 0)
            {
                Assets.CodeBase.Common.Game.Sound.SoundUI.Play(GeneralSoundClip.UsedRing);
                _spell.PerformAction();
            }
            else
            {
                Assets.CodeBase.Common.Game.Sound.SoundUI.Play(GeneralSoundClip.QuickBarItemCantBeUsed);
            }
        }
        
        private void ActivateVibranceSpell(bool when, bool onlyVibranceEffect = false)
        {
            if (!when)
            {
                return;
            }

            if (Cooldowns.GetCooldownState(VibranceSpell) <= 0)
            {
                // Every cell with a vibrance spell, this one included, is stopped first, so one
                // vibrance spell runs at a time before the shared mark is set to this one.
                _quickBar.SkillCells.Where(x => x.HasVibranceSpell).ForEach(x => x.DeactivateVibranceSpell());
                Assets.CodeBase.Common.Game.Sound.SoundUI.Play(GeneralSoundClip.UsedRing);
                VibranceSpell.Activate(onlyVibranceEffect);
                _quickBar.ActiveVibranceSpell = VibranceSpell;
            }
            else
            {
                Assets.CodeBase.Common.Game.Sound.SoundUI.Play(GeneralSoundClip.QuickBarItemCantBeUsed);
            }
        }

        private void DeactivateVibranceSpell()
        {
            // Clear the shared active slot before deactivating, when it holds this cell's spell or,
            // from a cell with a vibrance spell, one running with only its vibrance effect, so hold
            // checks on other cells see it free and that spell restarts in full.
            if (_quickBar.ActiveVibranceSpell == _vibranceSpell
                || HasVibranceSpell && _quickBar.ActiveVibranceSpell?.OnlyVibranceActive == true)
            {
                _quickBar.ActiveVibranceSpell = null;
            }
            _vibranceSpell?.Deactivate();
        }

        private void ReactivateVibranceSpell(bool when)
        {
            if (!when)
            {
                return;
            }

            // Deactivating first lets the next call restart the spell with its full effect, as
            // onlyVibranceEffect defaults to false; the cooldown check still applies.
            DeactivateVibranceSpell();
            ActivateVibranceSpell(true);
        }
        
        private bool CanActivateVibranceSpell()
        {
            // A vibrance spell already running cannot be started again.
            return HasVibranceSpell && !VibranceSpell.IsActive;
        }
        
        private bool ActiveWithOnlyVibranceEffect()
        {
            bool DeactivatedAnotherVibranceSpell() => _quickBar.ActiveVibranceSpell == null;

            // True only for a spell running with just its vibrance effect while no vibrance spell
            // is marked running; a fully active spell returns false.
            if (HasVibranceSpell && VibranceSpell.IsFullyActive)
            {
                return false;
            }
            
            return HasVibranceSpell && VibranceSpell.OnlyVibranceActive && DeactivatedAnotherVibranceSpell();
        }
    }

    /// <summary>
    /// Images for one slot layout; Fill indexes EffectsMetadata and HintIcons with the same i as
    /// Icons, so both need at least as many entries as Icons.
    /// </summary>
    [Serializable]
    public class QuickSkillCellFormation
    {
        public GameObject Formation;
        public QuickSlotPlacement PlacementType;
        public float Width;
        public Image BackFrameFilled;
        public List<Image> Icons;
        public List<Image> HintIcons;
        public Image SlotCDImage;
        
        public void SetEmpty()
        {
            BackFrameFilled.gameObject.SetActive(false);

            foreach (Image icon in Icons)
            {
                icon.gameObject.SetActive(false);
            }
            
            foreach (Image icon in HintIcons)
            {
                icon.gameObject.SetActive(false);
            }
           
            SlotCDImage?.gameObject.SetActive(false);
        }

        public void Fill(SpellMetadata spellMetadata)
        {
            BackFrameFilled.gameObject.SetActive(true);
            SlotCDImage?.gameObject.SetActive(true);
            
            for (int i = 0; i < Icons.Count; i++)
            {
                var info = spellMetadata.EffectsMetadata[i];
                Image icon = Icons[i];
                icon.gameObject.SetActive(true);
                icon.sprite = info.Icon;

                Image hint = HintIcons[i];

                if (info.HintIcon != null)
                {
                    hint.gameObject.SetActive(true);
                    hint.sprite = info.HintIcon;
                }
                else
                {
                    hint.gameObject.SetActive(false);
                    hint.sprite = info.HintIcon;
                }
            }
        }
    }
}
