/*
 * Sends each hero animation command (idle, walk, block, disable, speed, tint, flip, hit impact) to
 * every doll part, to the imp Animator and, for most commands, to the cloak, so they stay in step.
 * On start it plays idle and listens to the static Gear.SlotItemChanged event. Each change is
 * mapped from its item type to one or two DollParts that get a new ClipSet. Weapons get a sprite
 * or looping sprite animation instead, and capes go to the cloak. WeaponPart is found once in
 * OnAwake, so Parts must be filled before then.
 */
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.View.Components.Animation.Doll;
using Assets.CodeBase.View.Controllers;
using UnityEngine;
using View.Components.Animation.Doll;
using Mechanics;

namespace Assets.CodeBase.View.Components.Animation
{
    public class HeroConductor : ControllerBase
    {
        public DollPartController[] Parts;

        public Animator ImpAnimator;
        public SpriteRenderer ImpRenderer;
        public SpriteRenderer BodyRenderer;
        public CloakController CloakController;
        
        public DollPartController WeaponPart { get; private set; }

        public bool IsWalking { get; private set; }

        /// <summary>
        /// Parameter hashes are computed once. The strings must match the Animator's parameter
        /// names exactly, including the lower-case "disabled".
        /// </summary>
        readonly int _walkingHash = Animator.StringToHash("Walking");
        readonly int _castingHash = Animator.StringToHash("Casting");
        readonly int _blockingHash = Animator.StringToHash("Blocking");
        readonly int _disabledHash = Animator.StringToHash("disabled");

        protected override void OnAwake()
        {
            base.OnAwake();
            // FirstOrDefault leaves WeaponPart null when no part is marked Weapon.
            WeaponPart = Parts.FirstOrDefault(x => x.Part == DollPart.Weapon);
        }

        protected override void OnStart()
        {
            PlayIdle();
            // Gear is a static event; the handler unsubscribes itself once this object is destroyed.
            Gear.SlotItemChanged += Equipment_SlotItemChanged;
        }

        /// <summary>
        /// This override does not call base.Update, so the base per-frame logic does not run for
        /// this component.
        /// </summary>
        public override void Update()
        {
            
        }

        public void SetItemClips(Item item, ItemType itemType)
        {
            // The set is null when the item or its Graphics is null.
            ItemAnimationSet anim = GetAnimation(item);

            // Item types with no case here change nothing. Boots, body and gloves each update two
            // parts.
            switch (itemType)
            {
                case ItemType.Weapon:
                    // The returned part is passed to OrResetIfNull together with the item, which
                    // may be null on unequip.
                    SetWeaponGraphics(item)
                        .OrResetIfNull(item);
                    break;
                case ItemType.Offhand:
                    SetClips(anim, DollPart.Shield)
                        .OrResetIfNull(item);
                    break;
                case ItemType.Helmet:
                    SetClips(anim, DollPart.Head)
                        .OrResetIfNull(item);
                    break;
                case ItemType.Boots:
                    SetClips(anim, DollPart.FootBack)
                        .OrResetIfNull(item);
                    SetClips(anim, DollPart.FootFront)
                        .OrResetIfNull(item);
                    break;
                case ItemType.Body:
                    SetClips(anim, DollPart.Body)
                        .OrResetIfNull(item);
                    SetClips(anim, DollPart.LegBack)
                        .OrResetIfNull(item);
                    break;
                case ItemType.Gloves:
                    SetClips(anim, DollPart.HandBack)
                        .OrResetIfNull(item);
                    SetClips(anim, DollPart.HandFront)
                        .OrResetIfNull(item);
                    break;
                case ItemType.Cape:
                    // Capes skip the doll parts and go to the cloak only.
                    CloakController.CloakEquipped(item);
                    break;
            }
        }

        public void PlayHitImpact()
        {
            foreach (DollPartController part in Parts) part.PlayHitImpact();
        }

        /// <summary>
        /// The tint goes to the parts, the imp and the cloak, but not to BodyRenderer.
        /// </summary>
        public void SetColor(Color color)
        {
            foreach (DollPartController part in Parts) part.SetColor(color);
            ImpRenderer.color = color;
            CloakController.SetColor(color);
        }

        public void SetMaterialsFlip(bool flipped)
        {
            foreach (DollPartController part in Parts) part.SetMaterialFlip(flipped);
        }

        public void PlayIdle()
        {
            foreach (DollPartController part in Parts) part.Idle();
            ImpAnimator.SetBool(_walkingHash, false);
            CloakController.Idle();
            IsWalking = false;
        }

        public void PlayWalking()
        {
            foreach (DollPartController part in Parts) part.Walk();
            ImpAnimator.SetBool(_walkingHash, true);
            CloakController.Walk();
            IsWalking = true;
        }

        public void SetBlocking(bool blocking)
        {
            foreach (DollPartController part in Parts) part.SetBlocking(blocking);
            ImpAnimator.SetBool(_blockingHash, blocking);
            CloakController.SetBlocking(blocking);
        }

        public void SetDisabled(bool disabled)
        {
            foreach (DollPartController part in Parts) part.SetDisabled(disabled);
            ImpAnimator.SetBool(_disabledHash, disabled);
        }

        public void SetSpeed(float speed)
        {
            foreach (DollPartController part in Parts) part.SetSpeed(speed);
            // Only assigned when it differs, so repeated calls with the same speed leave the
            // Animator alone.
            if (ImpAnimator.speed != speed) ImpAnimator.speed = speed;
            CloakController.SetSpeed(speed);
        }

        void Equipment_SlotItemChanged(SlotItemChangedArgs e)
        {
            // Unity's overloaded == is true for a destroyed object. The handler unsubscribes only
            // when the next event arrives after destruction.
            if (this == null)
            {
                Gear.SlotItemChanged -= Equipment_SlotItemChanged;
                return;
            }
            SetItemClips(e.Item, e.ItemType);
        }

        /// <summary>
        /// First throws if no part matches. A null sprite leaves the current one in place but still
        /// returns the part.
        /// </summary>
        private DollPartController SetSprite(Sprite sprite, DollPart dollPart)
        {
            DollPartController dpc = Parts.First(p => p.Part == dollPart);

            if (sprite == null) return dpc;

            dpc.SetSprite(sprite);

            return dpc;
        }

        private DollPartController SetWeaponGraphics(Item item)
        {
            // With a null item the weapon part is returned untouched, so the caller can reset it.
            if (item == null) return WeaponPart;
            WeaponPart.SetSprite(item.Graphics.StaticDollSprite);
            // A non-empty DollAnimation turns the weapon into a looping sprite animation at the
            // item's FPS. Otherwise the animation is stopped and emptied.
            if (item.Graphics.DollAnimation.IsNullOrEmpty() == false)
            {
                WeaponPart.Animation.LoopingSprites = item.Graphics.DollAnimation;
                WeaponPart.Animation.FPS = item.Graphics.DollAnimationFPS;
                WeaponPart.Animation.PlayOnAwake = true;
                WeaponPart.Animation.Play(null);
            }
            else
            {
                WeaponPart.Animation.Terminate(false, false);
                WeaponPart.Animation.PlayOnAwake = false;
                WeaponPart.Animation.LoopingSprites = new Sprite[] { };
                // This is assigned again after the animation is stopped, so the static sprite is
                // the last one set.
                WeaponPart.SetSprite(item.Graphics.StaticDollSprite);
            }

            return WeaponPart;
        }

        private DollPartController SetClips(ItemAnimationSet partAnimationSet, DollPart dollPart)
        {
            // First throws if Parts has no controller for this DollPart. For() picks the ClipSet
            // for that part from the item's set.
            DollPartController dpc = Parts.First(p => p.Part == dollPart);
            ClipSet clipSet = partAnimationSet.For(dollPart);
            dpc.SetClipSet(clipSet);

            return dpc;
        }

        private Sprite FromItem(Item item)
        {
            return item?.Graphics?.StaticDollSprite;
        }

        private ItemAnimationSet GetAnimation(Item item)
        {
            return item?.Graphics?.AnimationContainer;
        }
    }
}
