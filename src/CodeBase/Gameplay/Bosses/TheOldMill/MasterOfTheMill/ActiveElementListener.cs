/*
 * Drives a sprite's shader ramp from the element the boss's minion entity currently holds.
 * Registration waits for the parent's battle entry; after that the generated ActiveElement event
 * calls OnActiveElement whenever that component changes, and CleanUp detaches both the battle hook
 * and the entity listener.
 */
using CodeBase.Gameplay.BehaviourModules;
using Gameplay.Components;
using Gameplay.Conditions.Enemy.Dynamic;
using Mechanics;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill
{
    public class ActiveElementListener : EnemyDependant, IGameActiveElementListener
    {
        private static readonly int RampFromHash = Shader.PropertyToID("_RampFrom");
        private static readonly int RampToHash = Shader.PropertyToID("_RampTo");

        public SpriteRenderer Renderer;

        protected override void OnStart()
        {
            base.OnStart();

            // we wait until minion entity available (boss entered battle)

            Parent.OnEnteredBattle += RegisterListener;
        }

        private void RegisterListener()
        {
            Parent.MinionEntity.AddGameActiveElementListener(this);
        }

        public override void CleanUp()
        {
            Parent.OnEnteredBattle -= RegisterListener;
            // Removal is only attempted while the entity is still enabled and still carries a
            // listener component, so cleanup after the entity is gone does nothing.
            if (Parent.MinionEntity.IsSafeEnabled() && Parent.MinionEntity.hasGameActiveElementListener)
                Parent.MinionEntity.RemoveGameActiveElementListener(this);

            base.CleanUp();
        }

        public void OnActiveElement(GameEntity entity, Element value)
        {
            // Returns early when the entity no longer has the component, leaving the ramp as it
            // was.
            if (!entity.hasActiveElement)
                return;

            // Four elements share ramp 0, Blood sits at 0.5 and Radiance at 1. Meta, and any
            // element not listed, leaves the current value untouched.
            switch (value)
            {
                case Element.Cosmos:
                case Element.Fire:
                case Element.Ice:
                case Element.Poison:
                    Renderer.material.SetFloat(RampToHash, 0);
                    break;
                case Element.Blood:
                    Renderer.material.SetFloat(RampToHash, 0.5f);
                    break;
                case Element.Radiance:
                    Renderer.material.SetFloat(RampToHash, 1f);
                    break;
                case Element.Meta:
                    break;
            }
        }
    }
}
