/*
 * Behaviour module that, on start, flags the parent's minion entity as a tutorial dummy. Its
 * CleanUp only calls the base implementation.
 */
using Assets.CodeBase.Gameplay.BehaviourModules;
using Gameplay.Components;
using UnityEngine.Scripting;

namespace Gameplay.BehaviourModules.Tutorial
{
    public class CombatDummy : BehaviourModule
    {
        protected override void OnStart()
        {
            base.OnStart();
            
            Parent.MinionEntity.isTutorialDummy = true;
        }

        public override void CleanUp()
        {
            base.CleanUp();
        }
    }
}
