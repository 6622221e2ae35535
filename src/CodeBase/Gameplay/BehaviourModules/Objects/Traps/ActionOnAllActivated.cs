/*
 * Invokes OnAllActivated once every listed ActivateOnEffectApplied has resolved its
 * ActivatedPromise.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.View.Controllers;
using RSG;
using UnityEngine.Events;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Traps
{
    public class ActionOnAllActivated : ControllerBase
    {
        public List<ActivateOnEffectApplied> NeedToBeActivated;
        public UnityEvent OnAllActivated;

        protected override void OnStart()
        {
            base.OnStart();
            // The promises are read once here. A later Reset on a target creates a new promise
            // that this wait never sees.
            Promise.All(NeedToBeActivated.Select(x => x.ActivatedPromise)).Done(OnAllActivated.Invoke);
        }
    }
}
