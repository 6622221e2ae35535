/*
 * Subscribes in Start to the minion parent's monster-kill event and deactivates this object when
 * that event fires.
 */
using CodeBase.Gameplay.BehaviourModules;
using UnityEngine;

namespace CodeBase.Gameplay.Common.Behaviours
{
    public class DisableOnMinionDeath : MonoBehaviour
    {
        public EnemyDependant Minion;

        public void Start() => Minion.Parent.MonsterKilled += DisableGO;

        private void DisableGO(Assets.CodeBase.Gameplay.Mechanics.Events.MonsterKilledArgs args)
        {
            gameObject.SetActive(false);
            Minion = null;
        }
    }
}
