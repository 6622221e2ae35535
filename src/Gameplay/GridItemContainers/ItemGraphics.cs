/*
 * Plain holder for an item's visuals: inventory and doll sprites, an animation set, frame arrays
 * and their playback rates, which default to 10 frames per second.
 */
using Assets.CodeBase.View.Components.Animation.Doll;
using UnityEngine;

namespace Gameplay.GridItemContainers
{
    public class ItemGraphics
    {
        public Sprite InventoryImage;
        public Sprite StaticDollSprite;
        public ItemAnimationSet AnimationContainer;
        public Sprite[] InventoryAnimation;
        public int InventoryAnimationFPS = 10;
        public Sprite[] DollAnimation;
        public int DollAnimationFPS = 10;
        public Sprite WeaponBlur;
    }
}
