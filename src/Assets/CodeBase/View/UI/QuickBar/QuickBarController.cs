/*
 * Drives a quick bar of four skill cells, bound to ring gear slots, and four item cells, each
 * wired to its own hotkey queries. Construct stores the injected gear and input service and
 * subscribes to gear slot changes. OnStart then initializes the cells and attaches their hotkeys.
 * Each slot change re-reads the equipped rings into the skill cells. As a sub-inventory, the class
 * also stacks items into, removes items from, or takes single units from the item cells by
 * prototype id.
 */
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay.Components;
using Infrastructure.InputService;
using System.Linq;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Items.Rings;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Gear;
using View.Controllers.Items;
using View.UI.QuickBar;
using Zenject;

namespace Assets.CodeBase.View.UI.QuickBar
{
    public class QuickBarController : ControllerBase, ISubInventory
    {
        /// <summary>
        /// Indexes 0 to 3 are used directly, so at least four cells of each kind must be assigned.
        /// </summary>
        public QuickBarSkillCell[] SkillCells;
        public QuickBarItemCell[] ItemCells;
        public VibranceSpell ActiveVibranceSpell;

        private GameEntity _overheatBarEntity;
        private InputService _inputService;
        private GearController _gear;

        [Inject]
        void Construct(GearController gear, InputService inputService)
        {
            _gear = gear;
            // This subscription is removed again in OnDestroying.
            _gear.SlotItemChanged += Gear_SlotItemChanged;

            _inputService = inputService;
        }
        protected override void OnStart()
        {
            base.OnStart();

            InitializeSkillCells();
            InitializeItemCells();

            SetSkillCellsInputs();
            SetItemCellsInputs();
        }
        void InitializeSkillCells()
        {
            // HandleRingSkills writes ring i of the gear into SkillCells[i], so both mappings rely
            // on the same index order.
            SkillCells[0].InitSkillCell(GearSlotTypeId.Ring1);
            SkillCells[1].InitSkillCell(GearSlotTypeId.Ring2);
            SkillCells[2].InitSkillCell(GearSlotTypeId.Ring3);
            SkillCells[3].InitSkillCell(GearSlotTypeId.Ring4);
        }
        void InitializeItemCells()
        {
            // Each item cell receives its own index, from 0 to 3.
            for (int i = 0; i < 4; i++)
                ItemCells[i].InitItemCell(i);
        }
        void SetSkillCellsInputs()
        {
            // Lambdas are passed so that each cell reads the live button state whenever it asks,
            // not a value captured now.
            SkillCells[0].SetHotKeyRequests(() => _inputService.GetSkill1ButtonDown, () => _inputService.GetSkill1ButtonUp, () => _inputService.GetSkill1Button);
            SkillCells[1].SetHotKeyRequests(() => _inputService.GetSkill2ButtonDown, () => _inputService.GetSkill2ButtonUp, () => _inputService.GetSkill2Button);
            SkillCells[2].SetHotKeyRequests(() => _inputService.GetSkill3ButtonDown, () => _inputService.GetSkill3ButtonUp, () => _inputService.GetSkill3Button);
            SkillCells[3].SetHotKeyRequests(() => _inputService.GetSkill4ButtonDown, () => _inputService.GetSkill4ButtonUp, () => _inputService.GetSkill4Button);
        }
        void SetItemCellsInputs()
        {
            ItemCells[0].SetHotKeyRequests(() => _inputService.GetItem1ButtonDown, () => _inputService.GetItem1ButtonUp, () => _inputService.GetItem1Button);
            ItemCells[1].SetHotKeyRequests(() => _inputService.GetItem2ButtonDown, () => _inputService.GetItem2ButtonUp, () => _inputService.GetItem2Button);
            ItemCells[2].SetHotKeyRequests(() => _inputService.GetItem3ButtonDown, () => _inputService.GetItem3ButtonUp, () => _inputService.GetItem3Button);
            ItemCells[3].SetHotKeyRequests(() => _inputService.GetItem4ButtonDown, () => _inputService.GetItem4ButtonUp, () => _inputService.GetItem4Button);
        }
        protected override void OnDestroying()
        {
            _gear.SlotItemChanged -= Gear_SlotItemChanged;
            _overheatBarEntity.SafeDestroy();
            base.OnDestroying();
        }
        private void Gear_SlotItemChanged(Gameplay.Mechanics.Events.SlotItemChangedArgs obj)
        {
            // Any slot change re-syncs every ring, not only the slot that changed.
            HandleRingSkills();
        }

        void HandleRingSkills()
        {
            Ring[] rings = _gear.Rings;

            // Assumes the gear holds no more rings than there are skill cells.
            for (int i = 0; i < rings.Length; i++)
            {
                Ring ring = rings[i];

                if (ring != null)
                {
                    // A ring without an active or vibrance spell leaves that field of the cell as
                    // it was; only an empty slot clears both fields.
                    if (ring.ActiveSpell != null)
                        SkillCells[i].Spell = ring.ActiveSpell;

                    if (ring.VibranceSpell != null)
                        SkillCells[i].VibranceSpell = ring.VibranceSpell;
                }
                else
                {
                    SkillCells[i].Spell = null;
                    SkillCells[i].VibranceSpell = null;
                }
            }
        }

        public bool Matches(ItemPrototypeId id)
        {
            // True when any cell holds an item whose PrototypeId equals the enum value cast to
            // int.
            return ItemCells.Any(cell => cell.Item != null && cell.Item.PrototypeId == (int)id);
        }

        public bool TryAddItem(Item item, out Item residue)
        {
            // Residue starts as the whole item, so a non-stackable item comes back unchanged with
            // a false result.
            residue = item;

            if (!(item is StackableItem toAdd))
                return false;

            // Only existing stacks of the same prototype are candidates, so empty cells are never
            // filled here.
            StackableItem[] eqCells = ItemCells
                .Select(cell => cell.Item as StackableItem)
                .Where(i => i != null)
                .Where(i => i.PrototypeId == item.PrototypeId)
                .ToArray();

            foreach (StackableItem cell in eqCells)
            {
                // Add returns what did not fit; a null return means the item was fully absorbed,
                // and the method reports success.
                residue = cell.Add(toAdd);
                
                if (residue == null)
                    return true;
            }

            return false;
        }
        public Item RemoveItem(ItemPrototypeId id)
        {
            // First throws InvalidOperationException if no cell holds this id, so callers need
            // Contains to be true beforehand.
            QuickBarItemCell cell = ItemCells.First(c => c.Item != null && c.Item.PrototypeId == (int)id);
            Item item = cell.Item;
            cell.Item = null;
            // The removed item is marked invalid before it is handed back.
            item.MarkInvalid();

            return item;
        }

        public Item TakeItem(ItemPrototypeId id)
        {
            QuickBarItemCell cell = ItemCells.First(c => c.Item != null && c.Item.PrototypeId == (int)id);
            // The cast assumes the matching item is stackable; Take(1) splits off one unit.
            StackableItem item = (StackableItem)cell.Item;

            StackableItem result = item.Take(1);

            // The cell clears once the stack runs out, e.g. a stack of 1 drops to 0.
            if (item.Quantity <= 0)
                cell.Item = null;

            return result;
        }

        /// <summary>
        /// Contains uses exactly the same test as Matches.
        /// </summary>
        public bool Contains(ItemPrototypeId id) => Matches(id);
        
        /// <summary>
        /// The bar always accepts an offer, and TryAddItem decides for each item.
        /// </summary>
        public bool CanTryAddItem => true;
    }
}
