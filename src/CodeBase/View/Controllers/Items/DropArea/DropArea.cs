/*
 * Lets the player drop the selected item into the world by clicking one of two click zones, each
 * gated by its own allow flag. Update turns each zone's raycasts on only while its flag is set and
 * an item is selected, and the click handlers check both again before dropping. A drop refuses
 * quest items with a sound and message; otherwise it spawns a loot container near the hero and
 * clears the selection.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.CodeBase.View.Core.Selection;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using CodeBase.View.Controllers.Hero;
using Sound;
using UnityEngine;
using View.SceneText;
using Zenject;

namespace CodeBase.View.Controllers.Items.DropArea
{
  public class DropArea : MonoBehaviour
  {
    public ItemLootContainerController ItemLootPrefab;
    public PointerClickHandler CommonHandler;
    public PointerClickHandler GearHandler;

    private HeroController _hero;
    private int _movementBlockMask;
    private ISoundService _soundDirector;
    private SceneTextMaker _textMaker;

    public bool AllowCommonDrop { get; set; }
    public bool AllowGearDrop { get; set; }

    [Inject]
    private void Construct(HeroController heroController, ISoundService soundDirector, SceneTextMaker textMaker)
    {
      _textMaker = textMaker;
      _hero = heroController;
      _soundDirector = soundDirector;

      // Layer index turned into a one-bit mask so the linecast below only hits MovementBlock
      // colliders.
      _movementBlockMask = 1 << LayerMask.NameToLayer("MovementBlock");
    }

    private void Awake()
    {
      CommonHandler.OnPointerClicked += OnCommonClicked;
      GearHandler.OnPointerClicked += OnGearClicked;
    }

    private void Update()
    {
      // Re-evaluated every frame, so a zone stops catching clicks as soon as the selection is
      // cleared or its flag is turned off.
      CommonHandler.Activate(AllowCommonDrop && Selected.Item != null);
      GearHandler.Activate(AllowGearDrop && Selected.Item != null);
    }

    private void OnCommonClicked()
    {
      if (!AllowCommonDrop || Selected.Item == null)
        return;

      TryDropSelectedItem();
    }

    private void OnGearClicked()
    {
      if (!AllowGearDrop || Selected.Item == null)
        return;

      TryDropSelectedItem();
    }

    private void TryDropSelectedItem()
    {
      if(Selected.Item.QuestItem)
      {
        _soundDirector.SoundUI.Play(GeneralSoundClip.CannotDropQuestItem);
        _textMaker.PlayerMessage("SceneMessag/DontDropImportantItems".LocalizeOrWarnAndUseTerm(), Color.yellow, 1);
      }
      else
      {
        // A stackable item is split into single units so the loot container holds each as its own
        // item; anything else is wrapped alone.
        Item[] BuildItemsList(Item item)
        {
          if (item is StackableItem stackableItem)
            return stackableItem.OneByOne();

          return new Item[] { item };
        }

        Injected.Instantiate(ItemLootPrefab)
          .DropTo(LootPosition(), new LootContainer(BuildItemsList(Selected.Item)));

        // The dropped item is marked invalid and the selection cleared, so the same item cannot be
        // dropped twice.
        Selected.Item.MarkInvalid();
        Selected.Item = null;
        _soundDirector.SoundUI.Play(GeneralSoundClip.DropItem);
      }
    }

    private Vector3 LootPosition()
    {
      // The drop x follows the cursor, but a MovementBlock collider between hero and cursor cuts
      // it off; hero at x 0, cursor at x 5 and a wall at x 3 give x 3.
      Vector3 turningPoint = _hero.WorldPosition;
      Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
      mousePosition.z = 0f;
      
      float xPosition = mousePosition.x;

      if (Physics.Linecast(turningPoint, mousePosition, out RaycastHit hitInfo, _movementBlockMask))
        xPosition = hitInfo.point.x;

      // Height ignores the cursor: the loot is placed slightly above the hero's y, at the hero's
      // depth.
      const float drop_height = 0.07f;
      float yPosition = turningPoint.y + drop_height;
      return new Vector3(xPosition, yPosition, turningPoint.z);
    }
  }
}
