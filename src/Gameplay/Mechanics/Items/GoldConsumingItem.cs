/*
 * A stackable, consumable item whose use costs gold. On use it checks the player's gold, then its
 * cooldown, then plays a sound, takes the gold, applies each effect to the player, starts the
 * cooldown and falls through to the base action. Its tooltip also shows the gold cost.
 */
using static Assets.CodeBase.Common.Game;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.StaticData.Dialogs;
using UnityEngine;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing;
using CodeBase.View.Core.Tooltip;
using Sound;

namespace Gameplay.Mechanics.Items
{
    public class GoldConsumingItem : StackableItem
    {
        public int GoldCost;

        public GoldConsumingItem() : base(1, 99)
        {
            Consumable = true;
        }

        public override Item PerformAction()
        {
            // Gold is checked before cooldown, so a player who lacks gold hears the
            // not-enough-gold sound even while the item is on cooldown.
            if (Player.Get.Inventory.Gold < GoldCost)
            {
                Assets.CodeBase.Common.Game.Sound.SoundUI.Play(GeneralSoundClip.NotEnoughGold);
                SceneTextMaker.PlayerMessage("SceneMessag/NotEnoughGold".LocalizeOrWarnAndUseTerm(), Color.red, 3);
                // Returning this without calling the base action leaves the stack untouched.
                return this;
            }

            if (Cooldowns.GetCooldownState(PrototypeId) > 0)
            {
                Assets.CodeBase.Common.Game.Sound.SoundUI.Play(GeneralSoundClip.QuickBarItemCantBeUsed);
                return this;
            }

            Assets.CodeBase.Common.Game.Sound.SoundUI.Play(GeneralSoundClip.UsedQuickBarItem);
            // Gold is removed before the effects are created, and only after both checks have
            // passed.
            Player.Get.Inventory.RemoveGold(GoldCost);

            // The player is both source and target of every effect.
            foreach (var key in Effects)
                CreateEffectEntity.AsEffect(key, Player.Get, Player.Get, true);

            // The cooldown is keyed by this item and player and is read back by prototype id on
            // the next use.
            Cooldowns.SetOnCooldown(this, Player.Get);

            return base.PerformAction();
        }

        public override TooltipModel TooltipModel(bool isEquipped, GearSlotTypeId? gearSlotTypeId, bool isComparable)
        {
            var tooltipModel = base.TooltipModel(isEquipped, gearSlotTypeId, isComparable);
            tooltipModel.AddGoldCost(GoldCost);
            return tooltipModel;
        }
    }
}
