/*
 * Draws a strip of ring slots beside an item tooltip and highlights one of them. Set pairs the UI
 * slots with the gear rings and their rarity frame colours by position, sets the slot images, dims
 * every slot and lights the active one. TryShowNextRingBy moves the highlight and refills the item
 * tooltip with the chosen ring through Tooltips.Fill.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay.Mechanics.Items.Rings;
using Assets.CodeBase.Sound;
using Sound;
using UnityEngine;
using Zenject;

namespace CodeBase.View.Core.Tooltip
{
  public class TooltipRings : MonoBehaviour
  {
    public int ActiveRingIndex;
    /// <summary>
    /// Rebuilt on each Set call. Each entry's ring is null for an empty gear slot.
    /// </summary>
    public List<(TooltipRing TooltipRing, Ring Ring, Color RarityColor)> ItemRings;
    public TooltipColors Colors;
    public UnityEngine.Color FrameInactive;
    public UnityEngine.Color FillActive;
    public UnityEngine.Color FillInactive;
    public UnityEngine.Color PlaceholderActive;
    public UnityEngine.Color PlaceholderInactive;
    public List<TooltipRing> Rings;
    public ItemTooltip ItemTooltip;
    public Tooltips Tooltips;
    public Sprite Glyph;
    private ISoundService _sounds;

    [Inject]
    public void Construct(ISoundService sounds)
    {
      _sounds = sounds;
    }

    public void Set(Ring[] gearRings, int activeRingIndex)
    {
      var ringsRarityColors = GetRingsRarityColors(gearRings);
      
      ItemRings = Rings
        .ZipThree(gearRings, ringsRarityColors, (tooltipRing, ring, color) => (tooltipRing, ring, color))
        .ToList();
      
      ActiveRingIndex = activeRingIndex;
      // InactiveRings must run before ActivateRingBy, because it resets every slot, including the
      // one that is lit afterwards.
      SetRingImage();
      InactiveRings();
      ActivateRingBy(ActiveRingIndex);
    }

    public void TryShowNextRingBy(int nextActiveRing)
    {
      // Choosing the ring already shown does nothing and plays no sound.
      if (ActiveRingIndex == nextActiveRing)
        return;
      
      _sounds.SoundUI.Play(GeneralSoundClip.SelectedNextRing);
      ActiveRingIndex = nextActiveRing;
      InactiveRings();
      ActivateRingBy(ActiveRingIndex);
      // For an empty slot the ring is null, and Fill returns the tooltip unchanged.
      Tooltips.Fill(ItemTooltip, ItemRings[ActiveRingIndex].Ring);
    }

    private void SetRingImage()
    {
      foreach (var (tooltipRing, ring, _) in ItemRings)
      {
        // Empty slots show Glyph. Filled ones show the ring's inventory image.
        tooltipRing.Placeholder.sprite = ring != null ? ring.Graphics.InventoryImage : Glyph;
        tooltipRing.Placeholder.color = ring != null ? Color.white : Color.black;
      }
    }

    private IEnumerable<Color> GetRingsRarityColors(Ring[] gearRings)
    {
      // The sequence is lazy and is evaluated by ToList in Set. A null ring maps to FrameInactive.
      // Otherwise the ring's rarity is read from a model built as not equipped, with no slot and
      // not comparable, and matched in ColorsByRarity. First throws when no colour entry has that
      // rarity.
      return gearRings.Select(x =>
        x == null
          ? FrameInactive
          : Colors.ColorsByRarity
            .First(y => y.Rarity == x.TooltipModel(false, null, false).Rarity)
            .Frame);
    }

    private void ActivateRingBy(int index)
    {
      if (ItemRings.Count == 0) return;
      
      // The index wraps. With 4 rings, -1 (what IndexOf gives for a ring not found) lights slot 3,
      // and 4 lights slot 0. Any negative index goes to the last slot.
      if (index < 0)
        index = ItemRings.Count - 1;
      
      if (index >= ItemRings.Count)
        index = 0;

      ItemRings[index].TooltipRing.Fill.color = FillActive;
      ItemRings[index].TooltipRing.Frame.color = ItemRings[index].RarityColor;
      
      // Line is optional per slot, so it is only shown and coloured where present.
      if (ItemRings[index].TooltipRing.Line != null)
      {
        ItemRings[index].TooltipRing.Line.gameObject.SetActive(true);
        ItemRings[index].TooltipRing.Line.color = ItemRings[index].RarityColor;
      }
      
      ItemRings[index].TooltipRing.Placeholder.color = PlaceholderActive;
    }

    private void InactiveRings()
    {
      foreach (var itemRing in ItemRings)
      {
        itemRing.TooltipRing.Fill.color = FillInactive;
        itemRing.TooltipRing.Frame.color = FrameInactive;
        
        if (itemRing.TooltipRing.Line != null)
        {
          itemRing.TooltipRing.Line.gameObject.SetActive(false);
          itemRing.TooltipRing.Line.color = FrameInactive;
        }
        
        itemRing.TooltipRing.Placeholder.color = PlaceholderInactive;
      }
    }
  }
}
