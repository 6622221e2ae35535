/*
 * Keeps a sprite renderer showing the blur image of the hero's equipped weapon. Zenject injects
 * the hero and gear controllers. OnStart sets the sprite once and then subscribes to gear slot
 * changes, and CleanUp unsubscribes. Changes to slots other than the weapon are ignored. With no
 * weapon equipped, EmptySprite is shown; a weapon without its own blur sprite falls back to
 * whatever the hero's weapon part currently renders.
 */
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.View.Controllers;
using Zenject;

namespace View.Components.VisualFx
{
    public class HeroWeaponFx : ControllerBase
    {
        public UnityEngine.SpriteRenderer SpriteRenderer;
        public UnityEngine.Sprite EmptySprite;

        CodeBase.View.Controllers.Hero.HeroController _hero;
        Assets.CodeBase.View.Controllers.Gear.GearController _gear;

        [Zenject.Inject]
        void Construct(CodeBase.View.Controllers.Hero.HeroController hero, 
            global::Assets.CodeBase.View.Controllers.Gear.GearController gear)
        {
            _gear = gear;
            _hero = hero;
        }

        public void SetSprite(UnityEngine.Sprite sprite) => SpriteRenderer.sprite = sprite;
        
        protected override void OnStart()
        {
            base.OnStart();
            UpdateWeaponBlurSprite();
            // The event's delegate type selects the overload that takes SlotItemChangedArgs, not
            // the parameterless one.
            _gear.SlotItemChanged += UpdateWeaponBlurSprite;
        }

        void UpdateWeaponBlurSprite(SlotItemChangedArgs args)
        {
            if (args.SlotTypeId != Assets.CodeBase.Data.Gear.GearSlotTypeId.Weapon)
                return;

            UpdateWeaponBlurSprite();
        }

        void UpdateWeaponBlurSprite()
        {
            if (!_gear.WeaponIsEquipped)
            {
                SpriteRenderer.sprite = EmptySprite;
                return;
            }

            SpriteRenderer.sprite = _gear.Weapon.Graphics.WeaponBlur != null
                ? _gear.Weapon.Graphics.WeaponBlur
                : _hero.Conductor.WeaponPart.SpriteRenderer.sprite;
        }

        public override void CleanUp()
        {
            base.CleanUp();
            _gear.SlotItemChanged -= UpdateWeaponBlurSprite;
        }
    }
}
