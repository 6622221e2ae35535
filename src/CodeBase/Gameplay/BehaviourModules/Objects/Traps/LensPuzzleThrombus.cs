/*
 * Keeps the listed rune HiddenObjects blocked until the parent monster is killed. It then swaps
 * the background sprite to ActiveSprite, unblocks every rune, and deactivates its own game object.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Gameplay.BehaviourModules.Objects.Traps;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Traps
{
    public class LensPuzzleThrombus : EnemyDependant
    {
        public HiddenObject[] Runes = System.Array.Empty<HiddenObject>();
        public Sprite ActiveSprite;
        public SpriteRenderer BackgroundRenderer;

        protected override void OnStart()
        {
            base.OnStart();
            Parent.MonsterKilled +=  ActivateRunes;
            // Runes are blocked at start whatever their own setting was.
            SetBlockedToRunes(true);
        }

        private void SetBlockedToRunes(bool blocked)
        {
            foreach (var rune in Runes)
            {
                rune.Blocked = blocked;
            }
        }

        private void ActivateRunes(MonsterKilledArgs args)
        {
            BackgroundRenderer.sprite = ActiveSprite;
            SetBlockedToRunes(false);
            this.DeactivateGameObject();
        }
    }
}
