/*
 * Imprint that adds a HiddenThrower module to a minion through the SimpleImprint base, then copies
 * its offset settings onto the new component. The defaults place it at (7, 1.6, 0) with a random
 * range from 0 to 0.5. The copies must come after the base call, because that call creates the
 * component.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Gameplay.BehaviourModules.Dungeons.Midgets;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.TemplateOperations;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay.BehaviourModules.Imprints;
using Gameplay.Combat.Attacks;
using Gameplay.EffectProcessing;
using Gameplay.Projectiles;
using Gameplay.Projectiles.Views;
using Mechanics;
using UnityEngine;
using View.Fx;
using Zenject;

namespace Assets.CodeBase.Gameplay.BehaviourModules
{
    public class HiddenThrowerImprint : SimpleImprint<HiddenThrower>
    {
        public Vector3 Offset = new Vector3(7, 1.6f);
        public float OffsetRandomMax = .5f;
        /// <summary>
        /// Lower bound of the random offset range; it defaults to 0.
        /// </summary>
        public float OffsetRandomMin;

        protected override HiddenThrower AddBehaviourComponent(MinionController minionController)
        {
            HiddenThrower component = base.AddBehaviourComponent(minionController);

            component.Offset = Offset;
            component.OffsetRandomMin = OffsetRandomMin;
            component.OffsetRandomMax = OffsetRandomMax;

            return component;
        }
    }
}
