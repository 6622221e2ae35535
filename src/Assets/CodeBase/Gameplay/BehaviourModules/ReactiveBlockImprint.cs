/*
 * Imprint that adds ReactiveBlock to a minion. It copies the hit threshold (default 5), the
 * optional block duration, the shield prefab and the imprint's Cooldown onto the new component.
 * ReactiveBlock.OnStart later replaces the copied prefab with one loaded from resources.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay.BehaviourModules.Imprints;

namespace Assets.CodeBase.Gameplay.BehaviourModules
{
    public class ReactiveBlockImprint : SimpleImprint<ReactiveBlock>
    {
        public int HitTakenToActivate = 5;
        public float? BlockStaysForSeconds;
        public HittableObject ShieldPref;
        
        protected override ReactiveBlock AddBehaviourComponent(MinionController minionController)
        {
            ReactiveBlock component = base.AddBehaviourComponent(minionController);

            component.HitTakenToActivate = HitTakenToActivate;
            component.BlockStaysForSeconds = BlockStaysForSeconds;
            component.ShieldPref = ShieldPref;
            component.Cooldown = Cooldown;

            return component;
        }
    }
}
