/*
 * Moves a droplet puzzle mover on each hit the linked monster takes: MoveDown for hits above the
 * hitbox centre, and MoveUp for all others, including hits exactly at the centre.
 */
using Gameplay.Combat.Attacks;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles
{
    public class MoveVerticalByAttack : EnemyDependant
    {
        public DropletPuzzle.DropletPuzzleMoverVertical Mover;

        protected override void OnStart()
        {
            base.OnStart();
            Monster.DamageTaken += OnAttacked;
        }

        private void OnAttacked(TakenDamage dmg)
        {
            var center = Parent.HitDetector.HitBoxCollider.bounds.center.y;

            if (dmg.WorldPos.y > center)
            {
                Mover.MoveDown();
                return;
            }
            
            Mover.MoveUp();
        }
    }
}
