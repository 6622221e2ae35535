/*
 * Gives a ground gold pickup a randomised amount of gold when it is enabled, but only if no
 * container is assigned yet, and then plays its image effect.
 */
using System;
using Infrastructure.Identifiers;
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Loot
{
    [RequireComponent(typeof(UniqueId))]
    public class GroundGoldContainer : GoldContainerController
    {
        public int Gold;
        public int GoldVariation;

        protected override void OnEnabled()
        {
            base.OnEnabled();
            Refresh();
            ImageFx.Play();
        }

        public void Refresh()
        {
            // Unity's integer Random.Range excludes its maximum. With Gold 100 and GoldVariation
            // 10 the range is -5..4, so the amount is 95..104. A GoldVariation of 1 halves to 0,
            // which gives no variation.
            int gold = Gold + UnityEngine.Random.Range(-GoldVariation / 2, GoldVariation / 2);

            // A roll of zero or less leaves the container without loot.
            if (LootContainer == null && gold > 0)
                Set(new Gameplay.Mechanics.Monsters.Loot.LootContainer(gold));
        }
    }
}
