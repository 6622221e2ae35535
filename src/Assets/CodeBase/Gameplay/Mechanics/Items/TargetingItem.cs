/*
 * Implements a stack item that is used in two steps: PerformAction checks the prototype's cooldown
 * and only stores the item as the pending targeting item. ApplyOnTarget later applies the effects
 * from the player to a chosen target and then calls the stack's consume step. UseOne starts the
 * cooldown and runs the consume step without applying effects.
 */
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Gameplay.EntityCore.Entities;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.View.Core.Selection;
using Selected = Assets.CodeBase.View.Core.Selection.Selected;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using Sound;

namespace Assets.CodeBase.Gameplay.Mechanics.Items
{
  public class TargetingItem : StackableItem
  {
    public EffectTarget EffectTarget;

    public override Item PerformAction()
    {
      if (Assets.CodeBase.Common.Game.Cooldowns.GetCooldownState(PrototypeId) > 0)
      {
        Assets.CodeBase.Common.Game.Sound.SoundUI.Play(GeneralSoundClip.QuickBarItemCantBeUsed);
        return this;
      }
      
      Assets.CodeBase.Common.Game.Sound.SoundUI.Play(GeneralSoundClip.UsedQuickBarItem);
      // Nothing is consumed or put on cooldown here; the item is only stored in
      // Selected.TargetingItem.
      Selected.TargetingItem = this;
      
      return this;
    }

    public virtual Item ApplyOnTarget(IAffectable target)
    {
      foreach (var effectDescription in Effects)
      {
        CreateEffectEntity.AsEffect(effectDescription, Player.Get, target, asInitiator: true);
      }
      
      // Decrements only if Consumable is set and the stack isn't Infinite, since this class's
      // constructor doesn't set Consumable.
      return base.PerformAction();
    }

    public virtual void UseOne()
    {
      Assets.CodeBase.Common.Game.Cooldowns.SetOnCooldown(this, Player.Get);
      base.PerformAction();
    }

    public TargetingItem() : base()
    {
    }
  }
}
