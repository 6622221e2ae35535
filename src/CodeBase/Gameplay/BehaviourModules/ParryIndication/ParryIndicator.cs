/*
 * Abstract base for components that show a parry cue at a given position for a given duration.
 */
using Assets.CodeBase.View.Controllers;
using Gameplay.BehaviourModules.Tutorial;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.ParryIndication
{
    public abstract class ParryIndicator : ControllerBase
    {
        public abstract void Show(Vector3 position, float duration);
    }
}
