/*
 * Implements a stackable potion that, when used, applies its effects to the player and consumes
 * one unit, unless its prototype is still on cooldown.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Gameplay.EntityCore.Entities;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Gameplay.EffectProcessing.Common;
using Gameplay.GridItemContainers;
using Mechanics;
using Sound;

namespace Assets.CodeBase.Gameplay.Mechanics.Items
{
  public class Potion : StackableItem
  {
    public override ItemType ItemType => ItemType.Potion;

    public Potion() : base()
    {
      // Makes StackableItem.PerformAction decrement the stack on each use.
      Consumable = true;
    }

    public override Item PerformAction()
    {
      // The cooldown is checked by PrototypeId; while it runs, nothing is applied or consumed and
      // the same instance is returned.
      if (Assets.CodeBase.Common.Game.Cooldowns.GetCooldownState(PrototypeId) > 0)
      {
        Assets.CodeBase.Common.Game.Sound.SoundUI.Play(GeneralSoundClip.QuickBarItemCantBeUsed);
        return this;
      }
      
      Assets.CodeBase.Common.Game.Sound.SoundUI.Play(GeneralSoundClip.UsedQuickBarItem);
      if (Effects.IsNullOrEmpty() == false)
      {
        foreach (var effectDescription in Effects)
        {
          // The player is both the source and the target of every effect.
          CreateEffectEntity.AsEffect(effectDescription, Player.Get, Player.Get, asInitiator: true);
        }
      }
        
      // The cooldown starts before the stack is reduced; base.PerformAction returns null once the
      // last unit is used.
      Assets.CodeBase.Common.Game.Cooldowns.SetOnCooldown(this, Player.Get);
      return base.PerformAction();
    }
  }
}
