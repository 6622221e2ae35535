/*
 * Base for enemy modules that need their owning minion controller. If Parent is not set in the
 * inspector, it is looked up on this object and its ancestors, both on awake and again on start.
 * The Conductor, Graphics and Monster shortcuts return null while no parent has been found.
 */
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;

namespace CodeBase.Gameplay.BehaviourModules
{
    public class EnemyDependant : ControllerBase
    {
        public MinionController Parent;
        
        public EnemyConductor Conductor => Parent?.Conductor;
        public EnemyGraphics Graphics => Parent?.Graphics;
        public Monster Monster => Parent?.Monster;
        
        protected override void OnAwake()
        {
            base.OnAwake();

            if (Parent == null)
            {
                Parent = GetComponentInParent<MinionController>();
            }
        }

        protected override void OnStart()
        {
            if (Parent == null)
            {
                Parent = GetComponentInParent<MinionController>();
            }
        }
    }
}
