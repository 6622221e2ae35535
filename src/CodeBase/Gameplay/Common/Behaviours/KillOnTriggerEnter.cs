/*
 * Kills the parent monster when a 2D collider on one of AffectedLayers enters this trigger, as
 * long as a parent is set.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.BehaviourModules;
using UnityEngine;

namespace CodeBase.Gameplay.Common.Behaviours
{
  public class KillOnTriggerEnter : EnemyDependant
  {
        public LayerMask AffectedLayers;

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.IsOfLayer(AffectedLayers) && Parent != null) 
                Parent.KillMonster();
        }
    }
}
